namespace MELVATIA.Model;

/// <summary>
/// Base entity of a minority participation goal.
/// </summary>
public class MinorityParticipationGoalBase
{
}
