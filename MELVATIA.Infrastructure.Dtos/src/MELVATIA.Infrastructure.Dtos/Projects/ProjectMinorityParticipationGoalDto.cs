using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.Projects;

/// <summary>
/// Project Dto extending Project Minority Participation Goal to combine the
/// minority participation goal lookup dto to associate the IsPctOrDollar to
/// be readily accessible without excess end point calls.
/// </summary>
public class ProjectMinorityParticipationGoalDto : ProjectMinorityParticipationGoalBase
{
    /// <summary>
    /// Minority Participation Goal Lookup
    /// </summary>
    public MinorityParticipationGoalLookupDto? MinorityParticipationGoalLookupDto { get; set; }

    /// <summary>
    /// Equality looks only at Result and Other, with a null Other treated as equal to an empty one.
    /// The lookup dto and every other member are ignored.
    /// </summary>
    public override bool Equals(object obj) => obj is ProjectMinorityParticipationGoalDto other
        && this.Result == other.Result
        && this.Other.IfNullThenEmptyString() == other.Other.IfNullThenEmptyString();

    public override int GetHashCode() => base.GetHashCode();
}
