/*
 * Pairs a project id with a project status type value and nothing more.
 */
using MELVATIA.Common.Enums;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectStatusUpdateDto
    {
        public int ProjectId { get; set; }
        public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }
    }
}
