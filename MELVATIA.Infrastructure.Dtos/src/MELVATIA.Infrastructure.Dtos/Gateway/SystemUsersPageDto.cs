using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// A DTO specifically for use with the system users page, which returns a list of <see cref="UserDto"/>s.
    /// </summary>
    public class SystemUsersPageDto : ListPageDto<UserDto>
    {
    }
}
