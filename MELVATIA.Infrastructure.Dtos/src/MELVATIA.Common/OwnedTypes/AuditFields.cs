namespace MELVATIA.Common.OwnedTypes;

/// <summary>
/// Owned audit fields.
/// </summary>
public class AuditFields : AuditFieldsBase
{
}
