namespace DexiWin {
/// <summary>
/// Parameters for a user defined search.
/// </summary>
public struct SearchParameters {
/// <summary>String to be found.</summary>
public string SearchString;
/// <summary>Uppercase version of the search string.</summary>
public string SearchStringUpper;
/// <summary>Search in attribute names.</summary>
public bool SearchName;
/// <summary>Search in namel and attribute descriptions.</summary>
public bool SearchDescr;
/// <summary>Search in scale names.</summary>
public bool SearchScale;
/// <summary>Do case sensitive search.</summary>
public bool MatchCase;
} // SearchParameters
}
