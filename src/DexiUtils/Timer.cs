/*
 * Measures elapsed wall-clock time in UTC between Start and Stop. While running, Elapsed measures
 * up to now; once stopped, it measures up to the stop time. Calling Start again resets the start
 * time.
 */
namespace DexiUtils
{
  public class Timer
  {
    private RemObjects.Elements.RTL.DateTime fStarted;
    private RemObjects.Elements.RTL.DateTime fStopped;
    private bool fIsRunning;

    public Timer(bool aStart = true)
    {
      if (aStart)
        Start();
    }

    public void Start()
    {
      fStarted = RemObjects.Elements.RTL.DateTime.UtcNow;
      fStopped = fStarted;
      fIsRunning = true;
    }

    public void Stop()
    {
      fStopped = RemObjects.Elements.RTL.DateTime.UtcNow;
      fIsRunning = false;
    }

    public System.TimeSpan Elapsed()
    {
      // If the stopwatch is still running, use current date/time
      RemObjects.Elements.RTL.DateTime lStop = IsRunning ? RemObjects.Elements.RTL.DateTime.UtcNow : fStopped;
      return lStop - fStarted;
    }

    public double ElapsedMilliSeconds()
    {
      return Elapsed().TotalMilliseconds;
    }

    public bool IsRunning
    {
      get { return fIsRunning; }
    }

    public override string ToString()
    {
      // Gives milliseconds as a bare number with no unit, formatted with the current culture.
      return Elapsed().TotalMilliseconds.ToString();
    }
  }
}
