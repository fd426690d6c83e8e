// Stand-in for the SmartishTable package, which the NuGet registry here does not serve: only the members that MELVATIA's pages call.
// The pages name the "no filter" choice and the positive choice in several ways; those names are aliases of one value.
namespace SmartishTable.Filters;

public enum StringOperators { None = 0, All = 0, Any = 0, Empty = 0, Custom = 0, Contains = 1, StartsWith = 2 }

public enum NumericOperators { Any = 0, IsEqualTo = 1, Between = 2 }

public enum DateTimeOperators
{
    None = 0, All = 0, Any = 0, Empty = 0, Custom = 0,
    IsEqualTo = 1, Equal = 1, Is = 1, DoesNotEqual = 2, GreaterThanOrEqual = 3, IsLaterThanOrEqual = 3, Between = 4,
}

// Pages list the values >= the positive one as "Yes"/"No", so IsFalse is the "No" choice.
public enum BooleanOperators { None = 0, All = 0, Any = 0, Both = 0, Empty = 0, Custom = 0, Is = 1, IsTrue = 1, True = 1, Active = 1, Yes = 1, IsFalse = 2 }

/// <summary>What a filter's ChildContent binds its input to; setting FilterValue re-filters the table.</summary>
public sealed class FilterContext<T>
{
    private readonly Action changed;
    private T? value;

    internal FilterContext(Action changed) => this.changed = changed;

    public T? FilterValue
    {
        get => value;
        set
        {
            if (EqualityComparer<T?>.Default.Equals(this.value, value)) return;
            this.value = value;
            changed();
        }
    }
}
