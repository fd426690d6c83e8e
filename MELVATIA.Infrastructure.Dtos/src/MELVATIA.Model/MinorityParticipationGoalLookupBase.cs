namespace MELVATIA.Model;

/// <summary>
/// Base entity of a minority participation goal lookup.
/// </summary>
public class MinorityParticipationGoalLookupBase
{
}
