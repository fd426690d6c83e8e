namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project's minority participation goal.
/// </summary>
public class ProjectMinorityParticipationGoalBase
{
    public int MinorityParticipationGoalLookupId { get; set; }

    /// <summary>
    /// Nullable, so a missing result is null, which differs from a result of 0.
    /// </summary>
    public decimal? Result { get; set; }

    public string Other { get; set; }
}
