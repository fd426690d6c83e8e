// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Users pages. A save of a user marked deleted removes it (a user page's save also stores
/// the user's selected roles); a password reset e-mail is only recorded (there is no mail server).
/// </summary>
public static class UsersEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapUsersEndpoints(this WebApplication app)
    {
        app.MapGet("systemusers/page", (GatewayData data) => new UsersPageDto { List = data.Users });
        app.MapGet("users/page", (GatewayData data) =>
        {
            var company = data.Companies.FirstOrDefault();
            return new UsersPageDto { List = data.Users.Where(u => u.CompanyId == company?.Id).ToList(), MaxUsers = company?.MaxNumberOfUsers };
        });
        app.MapGet("systemuser/page/{id:int}", (int id, GatewayData data) =>
            User(data, id) is { } user
                ? Results.Ok(new SystemUserPageDto { UserDto = user, Titles = data.Titles, NotificationTypes = NotificationTypes(data) })
                : Results.NotFound());
        app.MapPost("systemuser/page", (UserDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data) Save(data, dto, context.User.Identity.Name);
            return Results.Ok(dto);
        });
        app.MapGet("user/page/{id:int}", (int id, GatewayData data) => User(data, id) is { } user ? Results.Ok(UserPage(data, user)) : Results.NotFound());
        app.MapPost("user/page", (UserPageDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto.UserDto) is { } invalid) return invalid;
            lock (data)
            {
                Save(data, dto.UserDto, context.User.Identity.Name);
                if (dto.UserDto.IsDeleted) return Results.Ok(dto);
                data.UserRoleIds[dto.UserDto.UserId] = dto.Roles.General.Concat(dto.Roles.Permissions).Where(r => r.Selected).Select(r => r.RoleId).ToList();
                return Results.Ok(UserPage(data, dto.UserDto));
            }
        });
        app.MapPost("user/{id:int}/passwordresetemail", (int id, GatewayData data) =>
        {
            var email = data.Users.FirstOrDefault(u => u.UserId == id)?.Email;
            if (string.IsNullOrEmpty(email)) return false;
            lock (data) data.PasswordResetEmails.Add(email);
            return true;
        });
    }

    /// <summary>
    /// The stored user of the id, or a new one (of the company, active) for id 0.
    /// </summary>
    private static UserDto User(GatewayData data, int id) =>
        id == 0 ? new UserDto { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() } : data.Users.FirstOrDefault(u => u.UserId == id);

    private static List<SelectOptionDto<Model.Enums.NotificationTypeEnum>> NotificationTypes(GatewayData data) =>
        data.NotificationTypes.Select(n => new SelectOptionDto<Model.Enums.NotificationTypeEnum> { Value = n.Value, Text = n.Text }).ToList();

    /// <summary>
    /// The user page: the user, the lookups to pick from (active subsidiaries and divisions, and the user's own), and the
    /// grantable roles, selected where the user holds them (a new user: the default ones).
    /// </summary>
    private static UserPageDto UserPage(GatewayData data, UserDto user)
    {
        var roleIds = user.UserId == 0 ? null : data.UserRoleIds.GetValueOrDefault(user.UserId) ?? [];
        List<RoleDto> Roles(List<RoleDto> roles) =>
            roles.Select(r => new RoleDto { RoleId = r.RoleId, Name = r.Name, Default = r.Default, Selected = roleIds?.Contains(r.RoleId) ?? r.Default }).ToList();
        return new UserPageDto
        {
            UserDto = user,
            Titles = data.Titles,
            Subsidiaries = data.Subsidiaries.Where(s => s.IsActive || s.Id == user.SubsidiaryId).Select(s => new SelectOptionDto<int> { Value = s.Id, Text = s.Name }).ToList(),
            Divisions = data.Divisions.Where(d => d.IsActive || d.Id == user.DivisionId).ToList(),
            JobTypes = data.JobTypes,
            Roles = new GrantableRolesDto { General = Roles(data.Roles.General), Permissions = Roles(data.Roles.Permissions) },
            NotificationTypes = NotificationTypes(data),
        };
    }

    /// <summary>
    /// Stores the user, or removes it (and its roles) when it is marked deleted.
    /// </summary>
    private static void Save(GatewayData data, UserDto dto, string userName)
    {
        if (dto.IsDeleted)
        {
            data.Users.RemoveAll(u => u.UserId == dto.UserId && dto.UserId > 0);
            data.UserRoleIds.Remove(dto.UserId);
        }
        else
        {
            GatewayData.Store(data.Users, dto, u => u.UserId, (u, id) => u.UserId = id, dto.AuditFieldsDto ??= new(), userName);
        }
    }
}
