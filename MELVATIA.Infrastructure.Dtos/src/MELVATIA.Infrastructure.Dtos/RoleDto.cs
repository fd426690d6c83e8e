using MELVATIA.Model.UserIdentity;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// RoleDto
    /// </summary>
    /// <seealso cref="MELVATIA.Model.UserIdentity.RoleBase" />
    public class RoleDto : RoleBase
    {
        /// <summary>
        /// Gets or sets the role object.
        /// </summary>
        public RoleDataDto DataObj { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RoleDataDto" /> is selected.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RoleDataDto" /> is default.
        /// </summary>
        /// <value>
        ///   <c>true</c> if default; otherwise, <c>false</c>.
        /// </value>
        public bool Default { get; set; }
    }
}
