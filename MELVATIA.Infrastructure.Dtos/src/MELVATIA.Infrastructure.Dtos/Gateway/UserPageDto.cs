using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	/// <summary>
	/// Contract for user page
	/// </summary>
	public class UserPageDto
	{
		/// <summary>
		/// Gets or sets the user
		/// </summary>
		public UserDto UserDto { get; set; }

		/// <summary>
		/// Gets or sets the list of titles
		/// </summary>
		public List<TitleDto> Titles { get; set; }

		/// <summary>
		/// Gets or sets the list of subsidiaries
		/// </summary>
		public List<SelectOptionDto<int>> Subsidiaries { get; set; }

		/// <summary>
		/// Gets or sets the list of divisions for the subsidiary
		/// </summary>
		public List<DivisionDto> Divisions { get; set; }

		/// <summary>
		/// Gets or sets the list of job types
		/// </summary>
		public List<JobTypeDto> JobTypes { get; set; }

		/// <summary>
		/// Gets or sets the user's roles and the roles that the owner can grant
		/// </summary>
		public GrantableRolesDto Roles { get; set; }

        /// <summary>
        /// The list of configured role names
        /// </summary>
        public List<RoleConfigurationLookupDto> RoleConfigurationLookups { get; set; }

        /// <summary>
        /// The notification type options
        /// </summary>
        public List<SelectOptionDto<NotificationTypeEnum>> NotificationTypes { get; set; }
    }
}
