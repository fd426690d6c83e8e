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

/// <summary>What the value filters share: the field, the operator, the value the caller's input binds to, and re-filtering the table when either changes.</summary>
public abstract class ValueFilter<TItem, TType, TOperator> : ComponentBase, IRowFilter<TItem>, IDisposable where TOperator : struct, Enum
{
    [CascadingParameter] private Root<TItem>? Root { get; set; }
    [Parameter] public Expression<Func<TItem, object>> Field { get; set; } = default!;
    [Parameter] public TOperator Operator { get; set; }
    [Parameter] public RenderFragment<FilterContext<TType>>? ChildContent { get; set; }

    private FieldAccessor<TItem> field = default!;
    private TOperator? last;

    /// <summary>The value the caller's input binds to.</summary>
    protected FilterContext<TType> Context { get; private set; } = default!;

    protected override void OnInitialized()
    {
        field = new(Field);
        Context = new(() => Root?.Update(true, true));
        Root?.AddFilter(this);
    }

    protected override void OnParametersSet()
    {
        if (last is not null && !last.Value.Equals(Operator)) Root?.Update(true, true);
        last = Operator;
    }

    /// <summary>The field's value on the row.</summary>
    protected object? ValueOf(TItem row) => field.Get(row);

    /// <summary>Whether the row passes the filter.</summary>
    protected abstract bool Matches(TItem row);

    bool IRowFilter<TItem>.Matches(TItem row) => Matches(row);

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent?.Invoke(Context));

    public void Dispose() => Root?.RemoveFilter(this);
}

/// <summary>Text filter: Contains or StartsWith (case-insensitive) on the field's text.</summary>
public class FilterString<TItem> : ValueFilter<TItem, string, StringOperators>
{
    protected override bool Matches(TItem row)
    {
        var value = Context.FilterValue;
        if (string.IsNullOrEmpty(value)) return true;
        var text = ValueOf(row)?.ToString() ?? "";
        return Operator == StringOperators.StartsWith
            ? text.StartsWith(value, StringComparison.CurrentCultureIgnoreCase)
            : text.Contains(value, StringComparison.CurrentCultureIgnoreCase);
    }

}

/// <summary>Number filter: IsEqualTo, or Between (at or above the value).</summary>
public class FilterNumeric<TItem, TType> : ValueFilter<TItem, TType, NumericOperators>
{
    protected override bool Matches(TItem row)
    {
        if (!TryNumber(Context.FilterValue, out var wanted)) return true;
        if (!TryNumber(ValueOf(row), out var value)) return false;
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

}

/// <summary>Date/time filter: Equal, DoesNotEqual, GreaterThanOrEqual, Between (at or after); a date value compares whole days.</summary>
public class FilterDatesTimes<TItem, TType> : ValueFilter<TItem, TType, DateTimeOperators>
{
    protected override bool Matches(TItem row)
    {
        if (!TryDate(Context.FilterValue, out var wanted, out var wholeDay)) return true;
        if (!TryDate(ValueOf(row), out var value, out _)) return Operator == DateTimeOperators.DoesNotEqual;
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
