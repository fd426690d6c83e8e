namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// A module's setting in a company.
/// </summary>
public class ModuleData
{
    /// <summary>
    /// Only this flag takes part in CompanySettingsData equality.
    /// </summary>
    public bool IsActive { get; set; }
}
