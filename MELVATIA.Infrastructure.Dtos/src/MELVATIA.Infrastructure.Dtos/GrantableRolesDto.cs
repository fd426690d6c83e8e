using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// GrantRolesDto
    /// </summary>
    public class GrantableRolesDto
    {
        /// <summary>
        /// Gets or sets the general.
        /// </summary>
        public List<RoleDto> General { get; set; }

        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        public List<RoleDto> Permissions { get; set; }
    }
}
