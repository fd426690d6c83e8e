namespace MELVATIA.Model.Enums;

/// <summary>
/// Kinds of cost code.
/// </summary>
public enum CodeTypeEnum
{
    /// <summary>
    /// Zero is the default of an unset CodeType, so new lookups start as NOT_ASSIGNED.
    /// </summary>
    NOT_ASSIGNED = 0,

    NACS = 1
}
