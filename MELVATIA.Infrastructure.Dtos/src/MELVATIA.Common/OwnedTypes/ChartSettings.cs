using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.OwnedTypes;

/// <summary>
/// Chart settings of a cost code or project.
/// </summary>
public class ChartSettings
{
    [Display(Name = "Chart Color")]
    public string Color { get; set; }

    /// <summary>
    /// Equal when the colors match, including both null, and the hash is taken from the color too.
    /// </summary>
    public override bool Equals(object obj) => obj is ChartSettings other && other.Color == Color;

    public override int GetHashCode() => Color?.GetHashCode() ?? 0;
}
