// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Users pages. A save of a user marked deleted removes it; a password reset e-mail is
/// only recorded (there is no mail server).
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
            (id == 0 ? new UserDto { CompanyId = data.Companies.FirstOrDefault()?.Id ?? 0, IsActive = true, AuditFieldsDto = new() } : data.Users.FirstOrDefault(u => u.UserId == id)) is { } user
                ? Results.Ok(new SystemUserPageDto
                {
                    UserDto = user,
                    Titles = data.Titles,
                    NotificationTypes = data.NotificationTypes.Select(n => new SelectOptionDto<Model.Enums.NotificationTypeEnum> { Value = n.Value, Text = n.Text }).ToList(),
                })
                : Results.NotFound());
        app.MapPost("systemuser/page", (UserDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (dto.IsDeleted)
                {
                    data.Users.RemoveAll(u => u.UserId == dto.UserId && dto.UserId > 0);
                }
                else
                {
                    GatewayData.Store(data.Users, dto, u => u.UserId, (u, id) => u.UserId = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
                }
            }
            return Results.Ok(dto);
        });
        app.MapPost("user/{id:int}/passwordresetemail", (int id, GatewayData data) =>
        {
            var email = data.Users.FirstOrDefault(u => u.UserId == id)?.Email;
            if (string.IsNullOrEmpty(email)) return false;
            lock (data) data.PasswordResetEmails.Add(email);
            return true;
        });
    }
}
