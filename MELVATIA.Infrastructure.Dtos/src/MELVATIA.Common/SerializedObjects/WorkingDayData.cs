namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// Whether a day of the week is a working day.
/// </summary>
public class WorkingDayData
{
    /// <summary>
    /// CompanySettingsData compares these by list position, so their order matters.
    /// </summary>
    public bool IsActive { get; set; }
}
