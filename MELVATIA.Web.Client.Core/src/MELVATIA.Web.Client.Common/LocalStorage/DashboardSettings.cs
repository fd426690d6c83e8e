using SmartishTable;

namespace MELVATIA.Web.Client.Common.LocalStorage;

/// <summary>
/// What the dashboard keeps in local storage for a user of a company.
/// </summary>
public class DashboardSettings
{
    /// <summary>The text searched for in every column.</summary>
    public string GlobalSearch { get; set; }

    /// <summary>Only projects that have actions to take are listed.</summary>
    public bool ShowProjectActionsOnly { get; set; }

    /// <summary>The archived projects are listed instead of the current ones.</summary>
    public bool ShowArchive { get; set; }

    /// <summary>The projects are listed as a table rather than as cards.</summary>
    public bool ShowListView { get; set; } = true;

    /// <summary>The table's sort and page size.</summary>
    public SmartishTableSettings SmartishTableSettings { get; set; }
}
