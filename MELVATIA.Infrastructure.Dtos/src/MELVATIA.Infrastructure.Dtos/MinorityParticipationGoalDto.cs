using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// MinorityParticipationGoal Data Transfer Object.  Inherits common audit properties from the <see cref="MinorityParticipationGoalBase"/>
    /// </summary>
    public class MinorityParticipationGoalDto : MinorityParticipationGoalBase
    {
    }
}
