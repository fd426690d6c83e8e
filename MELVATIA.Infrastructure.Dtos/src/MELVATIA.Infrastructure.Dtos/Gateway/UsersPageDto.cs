using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	/// <summary>
	/// Page DTO for the list of users and the maximum number that can be added
	/// </summary>
	public class UsersPageDto : ListPageDto<UserDto>
	{
		/// <summary>
		/// The maximum number of users
		/// </summary>
		public int? MaxUsers { get; set; }
	}
}
