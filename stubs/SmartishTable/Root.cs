// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SmartishTable.Paging;

namespace SmartishTable;

/// <summary>Holds the rows (Items or Data), applies the filters, sort and page of its child parts, and renders ChildContent (the table markup).</summary>
[CascadingTypeParameter(nameof(TItem))]
public class Root<TItem> : ComponentBase
{
    [Parameter] public IEnumerable<TItem>? Items { get; set; }
    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    /// <summary>Sort/page state to restore; applied on first render and whenever a different instance is passed.</summary>
    [Parameter] public SmartishTableSettings? Settings { get; set; }
    /// <summary>Raised with the current sort/page state after the user sorts, filters or pages.</summary>
    [Parameter] public EventCallback<SmartishTableSettings> OnDataUpdated { get; set; }

    private readonly List<IRowFilter<TItem>> filters = new();
    private readonly Dictionary<string, Func<TItem, object?>> sortKeys = new();
    private SmartishTableSettings? appliedSettings;
    private List<TItem>? view;
    private IEnumerable<TItem>? rows;

    internal readonly Paginator Paginator;
    internal string? SortPath { get; private set; }
    internal bool SortDescending { get; private set; }

    public Root() => Paginator = new Paginator(() => View.Count, () => Update(false, true));

    /// <summary>Rows that pass every filter, in sort order.</summary>
    internal List<TItem> View => view ??= Compute();

    internal IEnumerable<TItem> PageRows => View.Skip((Paginator.Page - 1) * Paginator.PageSize).Take(Paginator.PageSize);

    protected override void OnParametersSet()
    {
        view = null;
        // New rows from the page count as a data update too (the dashboard keeps its settings through it).
        if (rows is not null && !ReferenceEquals(Items ?? Data, rows)) Update(false, true);
        rows = Items ?? Data;
        if (Settings is null || ReferenceEquals(Settings, appliedSettings)) return;
        appliedSettings = Settings;
        if (Settings.ColumnSorts?.FirstOrDefault() is { Field: not null } sort)
            (SortPath, SortDescending) = (sort.Field, sort.Descending);
        if (Settings.PageSize > 0) Paginator.pageSize = Settings.PageSize.Value;
        if (Settings.Page > 0) Paginator.page = Settings.Page.Value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<Root<TItem>>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(inner =>
        {
            inner.OpenComponent<CascadingValue<Paginator>>(0);
            inner.AddComponentParameter(1, "Value", Paginator);
            inner.AddComponentParameter(2, "IsFixed", true);
            inner.AddComponentParameter(3, "ChildContent", ChildContent);
            inner.CloseComponent();
        }));
        builder.CloseComponent();
    }

    internal void AddFilter(IRowFilter<TItem> filter) { filters.Add(filter); Update(false, false); }

    internal void RemoveFilter(IRowFilter<TItem> filter) { if (filters.Remove(filter)) Update(false, false); }

    internal void AddSort(string path, Func<TItem, object?> key, bool isDefault)
    {
        sortKeys[path] = key;
        if (isDefault && SortPath is null) SortPath = path;
        Update(false, false);
    }

    internal void ToggleSort(string path)
    {
        (SortPath, SortDescending) = (path, SortPath == path && !SortDescending);
        Update(false, true);
    }

    /// <summary>Drops the cached rows and re-renders the table; a filter change goes back to page 1.</summary>
    internal void Update(bool firstPage, bool notify)
    {
        view = null;
        if (firstPage) Paginator.page = 1;
        StateHasChanged();
        if (notify && OnDataUpdated.HasDelegate)
        {
            _ = OnDataUpdated.InvokeAsync(new SmartishTableSettings
            {
                ColumnSorts = SortPath is null ? new() : new() { new ColumnSort { Field = SortPath, Descending = SortDescending } },
                Page = Paginator.Page,
                PageSize = Paginator.PageSize,
            });
        }
    }

    private List<TItem> Compute()
    {
        var rows = (Items ?? Data ?? Enumerable.Empty<TItem>()).Where(row => filters.All(f => f.Matches(row)));
        if (SortPath is not null && sortKeys.TryGetValue(SortPath, out var key))
            rows = SortDescending ? rows.OrderByDescending(key, ValueComparer.Instance) : rows.OrderBy(key, ValueComparer.Instance);
        return rows.ToList();
    }
}

internal interface IRowFilter<TItem>
{
    bool Matches(TItem row);
}

/// <summary>Null-safe reader for a field named by an expression such as o => o.AuditFieldsDto.CreatedDate.</summary>
internal sealed class FieldAccessor<TItem>
{
    public string Path { get; }
    public Func<TItem, object?> Get { get; }

    public FieldAccessor(Expression<Func<TItem, object>> expression)
    {
        var body = expression.Body;
        while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary) body = unary.Operand;
        var chain = new List<MemberInfo>();
        while (body is MemberExpression member) { chain.Insert(0, member.Member); body = member.Expression!; }
        if (body == expression.Parameters[0])
        {
            Path = string.Join(".", chain.Select(m => m.Name));
            Get = row =>
            {
                object? value = row;
                foreach (var m in chain)
                {
                    if (value is null) return null;
                    value = m is PropertyInfo p ? p.GetValue(value) : ((FieldInfo)m).GetValue(value);
                }
                return value;
            };
        }
        else
        {
            Path = expression.Body.ToString();
            var compiled = expression.Compile();
            Get = row => { try { return compiled(row); } catch (NullReferenceException) { return null; } };
        }
    }
}

/// <summary>Orders nulls first, strings case-insensitively, other values by IComparable, else by text.</summary>
internal sealed class ValueComparer : IComparer<object?>
{
    public static readonly ValueComparer Instance = new();

    public int Compare(object? a, object? b) => (a, b) switch
    {
        (null, null) => 0,
        (null, _) => -1,
        (_, null) => 1,
        (string x, string y) => string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase),
        (IComparable x, _) when a.GetType() == b.GetType() => x.CompareTo(b),
        _ => string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase),
    };
}
