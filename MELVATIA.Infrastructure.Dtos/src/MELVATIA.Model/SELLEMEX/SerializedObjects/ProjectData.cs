using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// Serialized SELLEMEX settings of a project.
/// </summary>
public class ProjectData
{
    /// <summary>
    /// Gets or sets the grace period in days.
    /// </summary>
    [Display(Name = "Grace Period")]
    public int GracePeriod { get; set; }

    /// <summary>
    /// Gets or sets the days of the update cycle, one flag per day.
    /// </summary>
    [Display(Name = "Update Cycle")]
    public List<Wrapper<bool>> UpdateCycle { get; set; }

    /// <summary>
    /// A null cycle equals an empty one. Flags compare position by position by value.
    /// </summary>
    public override bool Equals(object obj) => obj is ProjectData other && other.GracePeriod == GracePeriod && (UpdateCycle ?? []).SequenceEqual(other.UpdateCycle ?? []);

    /// <summary>
    /// Hashes only the grace period, which equal objects share.
    /// </summary>
    public override int GetHashCode() => GracePeriod;
}
