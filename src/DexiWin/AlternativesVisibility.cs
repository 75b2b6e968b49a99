namespace DexiWin;

using DexiUtils;

/// <summary>
/// The alternatives shown in the Alternatives tab and in the Evaluation tab; each tab has its own set
/// of alternative indices. All alternatives are visible at first.
/// </summary>
public class AlternativesVisibility
{
  public AlternativesVisibility(int aAltCount)
  {
    AlternativeVisibility = new SetOfInt(0, aAltCount - 1);
    EvaluationVisibility = new SetOfInt(0, aAltCount - 1);
    AltCount = aAltCount;
  }

  /// <summary>The number of alternatives both sets were last matched to, by either tab.</summary>
  public int AltCount { get; set; }

  public SetOfInt AlternativeVisibility { get; }

  public SetOfInt EvaluationVisibility { get; }

  /// <summary>Newly added (imported) alternatives become visible in both tabs.</summary>
  public void AddAlternatives(SetOfInt aIds)
  {
    if (aIds == null)
      return;
    AlternativeVisibility.Include(aIds);
    EvaluationVisibility.Include(aIds);
  }
}
