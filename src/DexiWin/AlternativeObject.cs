namespace DexiWin;

/// <summary>
/// A row of an alternatives list (charts, report parameters): the alternative's index in the model,
/// its name (the list's aspect "Name") and description (the tooltip).
/// </summary>
public class AlternativeObject
{
  public int Index { get; set; }
  public string Name { get; set; }
  public string Description { get; set; }
}
