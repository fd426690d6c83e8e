// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
namespace SmartishTable.Paging;

/// <summary>Paging state of a Root, handed to Pagination's ChildContent (the app's pager control).</summary>
public sealed class Paginator
{
    private readonly Func<int> totalItems;
    private readonly Action changed;
    internal int page = 1;
    internal int pageSize = 20;

    internal Paginator(Func<int> totalItems, Action changed) => (this.totalItems, this.changed) = (totalItems, changed);

    /// <summary>Current page, 1-based.</summary>
    public int Page => Math.Clamp(page, 1, TotalPages);
    public int PageSize => pageSize;
    /// <summary>Rows that pass the filters.</summary>
    public int TotalItems => totalItems();
    public int TotalPages => Math.Max(1, (TotalItems + pageSize - 1) / pageSize);

    public void GoToPage(int number)
    {
        number = Math.Clamp(number, 1, TotalPages);
        if (number == Page) return;
        page = number;
        changed();
    }

    public void SetPageSize(int size)
    {
        if (size < 1 || size == pageSize) return;
        (pageSize, page) = (size, 1);
        changed();
    }
}
