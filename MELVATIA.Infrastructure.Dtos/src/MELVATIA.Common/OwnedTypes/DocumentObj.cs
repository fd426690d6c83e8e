namespace MELVATIA.Common.OwnedTypes;

/// <summary>
/// An owned document.
/// </summary>
public class DocumentObj
{
}
