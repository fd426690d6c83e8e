// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
// A value filter whose operator is the "no filter" value (None/All/Any/...) but has a value acts as the first real operator
// (Contains, IsEqualTo, Equal): the pages leave that value out of their operator lists, so the list shows the first one.
// Between has only one value from the pages, so it keeps rows at or above it.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SmartishTable.Filters;

namespace SmartishTable;

/// <summary>Text filter: Contains or StartsWith (case-insensitive) on the field's text.</summary>
public class FilterString<TItem> : ComponentBase, IRowFilter<TItem>, IDisposable
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>> Field { get; set; } = default!;
    [Parameter] public StringOperators Operator { get; set; }
    [Parameter] public RenderFragment<FilterContext<string>>? ChildContent { get; set; }

    private FieldAccessor<TItem> field = default!;
    private FilterContext<string> context = default!;
    private StringOperators? last;

    protected override void OnInitialized()
    {
        field = new(Field);
        context = new(() => Root?.Update(true, true));
        Root?.AddFilter(this);
    }

    protected override void OnParametersSet()
    {
        if (last is not null && last != Operator) Root?.Update(true, true);
        last = Operator;
    }

    bool IRowFilter<TItem>.Matches(TItem row)
    {
        var value = context.FilterValue;
        if (string.IsNullOrEmpty(value)) return true;
        var text = field.Get(row)?.ToString() ?? "";
        return Operator == StringOperators.StartsWith
            ? text.StartsWith(value, StringComparison.CurrentCultureIgnoreCase)
            : text.Contains(value, StringComparison.CurrentCultureIgnoreCase);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent?.Invoke(context));

    public void Dispose() => Root?.RemoveFilter(this);
}

/// <summary>Number filter: IsEqualTo, or Between (at or above the value).</summary>
public class FilterNumeric<TItem, TType> : ComponentBase, IRowFilter<TItem>, IDisposable
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>> Field { get; set; } = default!;
    [Parameter] public NumericOperators Operator { get; set; }
    [Parameter] public RenderFragment<FilterContext<TType>>? ChildContent { get; set; }

    private FieldAccessor<TItem> field = default!;
    private FilterContext<TType> context = default!;
    private NumericOperators? last;

    protected override void OnInitialized()
    {
        field = new(Field);
        context = new(() => Root?.Update(true, true));
        Root?.AddFilter(this);
    }

    protected override void OnParametersSet()
    {
        if (last is not null && last != Operator) Root?.Update(true, true);
        last = Operator;
    }

    bool IRowFilter<TItem>.Matches(TItem row)
    {
        if (!TryNumber(context.FilterValue, out var wanted)) return true;
        if (!TryNumber(field.Get(row), out var value)) return false;
        return Operator == NumericOperators.Between ? value >= wanted : value == wanted;
    }

    private static bool TryNumber(object? value, out decimal number)
    {
        number = 0;
        if (value is string text) return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
        if (value is not IConvertible convertible) return false;
        try { number = convertible.ToDecimal(CultureInfo.CurrentCulture); return true; }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException) { return false; }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent?.Invoke(context));

    public void Dispose() => Root?.RemoveFilter(this);
}

/// <summary>Date/time filter: Equal, DoesNotEqual, GreaterThanOrEqual, Between (at or after); a date value compares whole days.</summary>
public class FilterDatesTimes<TItem, TType> : ComponentBase, IRowFilter<TItem>, IDisposable
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>> Field { get; set; } = default!;
    [Parameter] public DateTimeOperators Operator { get; set; }
    [Parameter] public RenderFragment<FilterContext<TType>>? ChildContent { get; set; }

    private FieldAccessor<TItem> field = default!;
    private FilterContext<TType> context = default!;
    private DateTimeOperators? last;

    protected override void OnInitialized()
    {
        field = new(Field);
        context = new(() => Root?.Update(true, true));
        Root?.AddFilter(this);
    }

    protected override void OnParametersSet()
    {
        if (last is not null && last != Operator) Root?.Update(true, true);
        last = Operator;
    }

    bool IRowFilter<TItem>.Matches(TItem row)
    {
        if (!TryDate(context.FilterValue, out var wanted, out var wholeDay)) return true;
        if (!TryDate(field.Get(row), out var value, out _)) return Operator == DateTimeOperators.DoesNotEqual;
        var order = (wholeDay ? value.Date : value).CompareTo(wanted);
        return Operator switch
        {
            DateTimeOperators.DoesNotEqual => order != 0,
            DateTimeOperators.GreaterThanOrEqual or DateTimeOperators.Between => order >= 0,
            _ => order == 0,
        };
    }

    private static bool TryDate(object? value, out DateTime date, out bool wholeDay)
    {
        (date, wholeDay) = value switch
        {
            DateOnly d => (d.ToDateTime(TimeOnly.MinValue), true),
            DateTime t => (t, t.TimeOfDay == TimeSpan.Zero),
            DateTimeOffset o => (o.DateTime, o.TimeOfDay == TimeSpan.Zero),
            string s when DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out var p) => (p, p.TimeOfDay == TimeSpan.Zero),
            _ => (default, false),
        };
        return date != default;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent?.Invoke(context));

    public void Dispose() => Root?.RemoveFilter(this);
}

/// <summary>Yes/no filter on a bool field: the positive operator keeps true rows, IsFalse keeps the others, the rest keep all.</summary>
public class FilterBoolean<TItem> : ComponentBase, IRowFilter<TItem>, IDisposable
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>> Field { get; set; } = default!;
    [Parameter] public BooleanOperators? Operator { get; set; }
    /// <summary>Same as Operator (one page passes the operator under this name).</summary>
    [Parameter] public BooleanOperators? Value { get; set; }

    private FieldAccessor<TItem> field = default!;
    private BooleanOperators? last;
    private bool started;

    private BooleanOperators? Current => Operator ?? Value;

    protected override void OnInitialized()
    {
        field = new(Field);
        Root?.AddFilter(this);
    }

    protected override void OnParametersSet()
    {
        if (started && last != Current) Root?.Update(true, true);
        (last, started) = (Current, true);
    }

    bool IRowFilter<TItem>.Matches(TItem row) => Current switch
    {
        BooleanOperators.Is => field.Get(row) is true,
        BooleanOperators.IsFalse => field.Get(row) is not true,
        _ => true,
    };

    public void Dispose() => Root?.RemoveFilter(this);
}
