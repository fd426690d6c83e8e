// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SmartishTable.Paging;

namespace SmartishTable;

/// <summary>A clickable &lt;th&gt; that sorts the Root by Field (or Expression): ascending first, then toggles.</summary>
public class Sort<TItem> : ComponentBase
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>>? Field { get; set; }
    [Parameter] public Expression<Func<TItem, object>>? Expression { get; set; }
    /// <summary>Sort by this column when no other sort is set (Default or DefaultSort).</summary>
    [Parameter] public bool Default { get; set; }
    [Parameter] public bool DefaultSort { get; set; }
    /// <summary>Accepted for the dashboard page; columns are not hidden.</summary>
    [Parameter] public bool AllowHide { get; set; }
    [Parameter] public string? CssClasses { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object>? Attributes { get; set; }

    private string path = "";

    protected override void OnInitialized()
    {
        var field = new FieldAccessor<TItem>(Field ?? Expression ?? throw new InvalidOperationException("Sort needs Field or Expression."));
        path = field.Path;
        Root?.AddSort(path, field.Get, Default || DefaultSort);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var css = string.Join(" ", new[] { Attributes?.GetValueOrDefault("class") as string, CssClasses }.Where(c => !string.IsNullOrWhiteSpace(c)));
        builder.OpenElement(0, "th");
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddAttribute(2, "class", css);
        builder.AddAttribute(3, "style", "cursor: pointer; user-select: none;");
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Root?.ToggleSort(path)));
        builder.AddContent(5, ChildContent);
        if (Root?.SortPath == path) builder.AddMarkupContent(6, Root.SortDescending ? " <span>&#9660;</span>" : " <span>&#9650;</span>");
        builder.CloseElement();
    }
}

/// <summary>Renders ChildContent once per row of the current page, or the empty template when no row passes the filters.</summary>
public class Repeater<TItem> : ComponentBase
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public RenderFragment<RepeaterContext>? ChildContent { get; set; }
    // The pages name the "no rows" template in five ways.
    [Parameter] public RenderFragment? EmptyList { get; set; }
    [Parameter] public RenderFragment? EmptyDataRow { get; set; }
    [Parameter] public RenderFragment? EmptyResultTemplate { get; set; }
    [Parameter] public RenderFragment? EmptyDataTemplate { get; set; }
    [Parameter] public RenderFragment? EmptyResultContent { get; set; }

    public sealed class RepeaterContext
    {
        internal RepeaterContext(TItem item) => Item = item;
        public TItem Item { get; }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Root is null) return;
        var rows = Root.PageRows.ToList();
        if (rows.Count == 0)
        {
            builder.AddContent(0, EmptyList ?? EmptyDataRow ?? EmptyResultTemplate ?? EmptyDataTemplate ?? EmptyResultContent);
            return;
        }
        foreach (var row in rows) builder.AddContent(1, ChildContent?.Invoke(new RepeaterContext(row)));
    }
}

/// <summary>Hands the Root's Paginator to ChildContent (the app's pager control).</summary>
public class Pagination : ComponentBase
{
    [CascadingParameter] private Paginator? Paginator { get; set; }
    [Parameter] public RenderFragment<Paginator>? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Paginator is not null && ChildContent is not null) builder.AddContent(0, ChildContent(Paginator));
    }
}
