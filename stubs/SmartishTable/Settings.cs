// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
namespace SmartishTable;

/// <summary>Sort and paging state that Root reports through OnDataUpdated and restores from its Settings parameter.</summary>
public class SmartishTableSettings
{
    public List<ColumnSort>? ColumnSorts { get; set; }
    public int? Page { get; set; }
    public int? PageSize { get; set; }
}

public class ColumnSort
{
    /// <summary>Member path of the sorted field, e.g. "AuditFieldsDto.CreatedDate".</summary>
    public string? Field { get; set; }
    public bool Descending { get; set; }
}
