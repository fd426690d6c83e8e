using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// MinorityParticipationGoalLookup Data transfer Object
    /// </summary>
    /// <seealso cref="MinorityParticipationGoalLookupBase" />
    public class MinorityParticipationGoalLookupDto : MinorityParticipationGoalLookupBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the minority participation goal dto.
        /// </summary>
        public MinorityParticipationGoalDto MinorityParticipationGoal { get; set; }
    }
}
