namespace DexiLibrary {

/// <summary>
/// Node status.
/// </summary>
public enum DexiNodeStatus {
/// <summary>Basic attribute with no value assigned</summary>
TermUndef,
/// <summary>Basic attribute with discrete value assigned</summary>
TermDiscr,
/// <summary>Basic attribute with continuous value assigned</summary>
TermCont,
/// <summary>Linked attribute</summary>
TermLink,
/// <summary>Aggregate attribute, function is not computed</summary>
AggUndef,
/// <summary>Aggregate attribute, function is not computed, database is complete, complete inputs</summary>
AggUndefOK,
/// <summary>Aggregate attribute, function is not computed, database is incomplete</summary>
AggUndefIncomplete,
/// <summary>Aggregate attribute, function is computed, but nondeterministic</summary>
AggDefUndet,
/// <summary>Aggregate attribute, function is determined</summary>
AggDefDet
} // DexiNodeStatus

} // DexiLibrary
