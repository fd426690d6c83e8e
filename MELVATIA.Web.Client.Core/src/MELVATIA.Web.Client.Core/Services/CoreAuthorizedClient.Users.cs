using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the system users list page: every user.</summary>
    public Task<UsersPageDto> GetSystemUsersPage() => Get<UsersPageDto>("systemusers/page");

    /// <summary>Gets the system user page: the user (a new one when no id is given), the titles and the notification types.</summary>
    public Task<SystemUserPageDto> GetSystemUserPage(int? userId) => Get<SystemUserPageDto>($"systemuser/page/{userId ?? 0}");

    /// <summary>Saves (or, when marked deleted, deletes) the user and answers the saved one.</summary>
    public Task<UserDto> SaveSystemUserPage(UserDto dto) => Post<UserDto>("systemuser/page", dto);

    /// <summary>Gets the users list page: the company's users and the most it may have.</summary>
    public Task<UsersPageDto> GetUsersPage() => Get<UsersPageDto>("users/page");

    /// <summary>Gets the user page: the user (a new one when no id is given), the lookups to pick from and the grantable roles, selected where the user holds them.</summary>
    public Task<UserPageDto> GetUserPage(int? userId) => Get<UserPageDto>($"user/page/{userId ?? 0}");

    /// <summary>Saves (or, when marked deleted, deletes) the user with its selected roles and answers the saved page.</summary>
    public Task<UserPageDto> SaveUserPage(UserPageDto dto) => Post<UserPageDto>("user/page", dto);
}
