/*
 * Holds only a project id, the single value this type carries.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectStatusEmailDto
    {
        public int ProjectId { get; set; }
    }
}
