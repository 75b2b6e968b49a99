/*
 * Collects the outcome of reading alternatives from JSON: a success flag, warning and error
 * messages, and the alternatives read. For each alternative, OpenAlternative takes the model
 * root's basic non-linked attributes as the unresolved list. Each ResolveAttribute then removes
 * one attribute from that list, and CloseAlternative reports what is left as warnings.
 * OpenAlternative must run first, because it creates the lists the other two use.
 */
using System.Collections.Generic;
using String = RemObjects.Elements.RTL.String;

namespace DexiLibrary
{
  public class DexiJsonReaderResponse
  {
    /// <summary>
    /// Starts true and is cleared by AddError; a caller can also set it directly through the
    /// property.
    /// </summary>
    private bool fSuccess;
    /// <summary>
    /// Stays null until the first AddAlternative call, so readers of Alternatives must handle null.
    /// </summary>
    private DexiAlternatives fAlternatives;
    private List<string> fWarnings;
    private List<string> fErrors;
    private string fAltName;
    private DexiList<DexiAttribute> fUnresolvedAttributes;
    private DexiList<DexiAttribute> fDuplicateAttributes;

    public bool Success
    {
      get { return fSuccess; }
      set { fSuccess = value; }
    }

    public DexiAlternatives Alternatives
    {
      get { return fAlternatives; }
    }

    public List<string> Warnings
    {
      get { return fWarnings; }
    }

    public List<string> Errors
    {
      get { return fErrors; }
    }

    public DexiJsonReaderResponse()
    {
      fSuccess = true;
      fWarnings = new List<string>();
      fErrors = new List<string>();
    }

    public void AddError(string aMessage)
    {
      fErrors.Add(aMessage);
      fSuccess = false;
    }

    public void AddWarning(string aMessage)
    {
      fWarnings.Add(aMessage);
    }

    /// <summary>
    /// An attribute found in the unresolved list is removed from it. An attribute already removed,
    /// or never listed (for example a linked one), is recorded as a duplicate. A null attribute is
    /// ignored.
    /// </summary>
    public void ResolveAttribute(DexiAttribute aAtt)
    {
      if (aAtt == null)
        return;
      if (fUnresolvedAttributes.Contains(aAtt))
        fUnresolvedAttributes.Remove(aAtt);
      else
        fDuplicateAttributes.Include(aAtt);
    }

    public virtual void OpenAlternative(string aAltName, DexiModel aModel)
    {
      fAltName = aAltName;
      fUnresolvedAttributes = aModel.Root.CollectBasicNonLinked();
      fDuplicateAttributes = new DexiList<DexiAttribute>();
    }

    public virtual void CloseAlternative()
    {
      if (fUnresolvedAttributes.Count > 0)
        AddWarning(String.Format("Input attributes missing in Json document with alternative {0}: {1}", fAltName, fUnresolvedAttributes.ToString()));
      if (fDuplicateAttributes.Count > 0)
        AddWarning(String.Format("Duplicate attributes found in Json document with alternative {0}: {1}", fAltName, fDuplicateAttributes.ToString()));
      // Only the name is reset; the attribute lists stay as they are until the next
      // OpenAlternative replaces them.
      fAltName = null;
    }

    public void AddAlternative(DexiAlternative aAlt)
    {
      if (aAlt == null)
        return;
      if (fAlternatives == null)
        fAlternatives = new DexiAlternatives();
      fAlternatives.AddAlternative(aAlt);
    }
  }
}
