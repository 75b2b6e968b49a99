namespace DexiLibrary
{
  /// <summary>
  /// A value that is not known, as opposed to an empty set. It holds no scale value and is in
  /// any bounds.
  /// </summary>
  public class DexiUndefinedValue : DexiValue
  {
    protected override void Assign(DexiValue aValue) { }
  }
}
