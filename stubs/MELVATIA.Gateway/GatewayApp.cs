// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using System.Text.Json;

using FluentValidation;

using MELVATIA.Gateway.Endpoints;
using MELVATIA.Infrastructure.Dtos;

namespace MELVATIA.Gateway;

/// <summary>
/// Builds the gateway stand-in: its store, loaded from the seed file, and one endpoint per client call.
/// </summary>
public static class GatewayApp
{
    /// <summary>
    /// Builds the app on the given builder (the tests give one on a test server).
    /// </summary>
    public static WebApplication Create(WebApplicationBuilder builder, string seedPath)
    {
        builder.Services.AddSingleton(JsonSerializer.Deserialize<GatewayData>(File.ReadAllText(seedPath), JsonSerializerOptions.Web));
        builder.Services.AddCors(options => options.AddDefaultPolicy(policy =>
            policy.WithOrigins(builder.Configuration["ClientOrigin"] ?? "http://127.0.0.1:5170").AllowAnyHeader().AllowAnyMethod()));

        var app = builder.Build();
        app.UseCors();
        app.Use(SignInCaller);
        app.MapDashboardEndpoints();
        app.MapCompanyEndpoints();
        app.MapContactsEndpoints();
        app.MapDivisionsEndpoints();
        app.MapCostCodesEndpoints();
        app.MapWorkTypesEndpoints();
        app.MapUsersEndpoints();
        app.MapProjectHeaderEndpoints();
        app.MapProjectOverviewEndpoints();
        app.MapProjectSetupEndpoints();
        app.MapChangeLogEndpoints();
        app.MapSellemexEndpoints();
        app.MapActionFlagsEndpoints();
        return app;
    }

    /// <summary>
    /// Signs the call in as the stored user whose id the sign-in stand-in's access token carries ("Bearer {UserId}"), named by the
    /// user's full name; a call without a token, or with the id of no stored user, has no user and so no name.
    /// </summary>
    private static Task SignInCaller(HttpContext context, RequestDelegate next)
    {
        var data = context.RequestServices.GetRequiredService<GatewayData>();
        var token = context.Request.Headers.Authorization.ToString();
        lock (data)
        {
            if (data.Users.FirstOrDefault(u => token == $"Bearer {u.UserId}") is { } user)
            {
                context.User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.Name, user.FullName)], "Bearer"));
            }
        }

        return next(context);
    }

    /// <summary>
    /// Validates the DTO with its FluentValidation validator from the DTO library, or else with its data annotations;
    /// answers the validation problem, or null when the DTO is valid.
    /// </summary>
    public static IResult Invalid<T>(T dto)
    {
        var validatorType = typeof(AuditFieldsDto).Assembly.GetTypes()
            .FirstOrDefault(t => !t.IsAbstract && typeof(AbstractValidator<T>).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
        var errors = validatorType != null
            ? ((IValidator<T>)Activator.CreateInstance(validatorType)).Validate(dto).Errors.Select(e => (e.PropertyName, e.ErrorMessage))
            : Annotations(dto);
        var problems = errors.GroupBy(e => e.Item1).ToDictionary(g => g.Key, g => g.Select(e => e.Item2).ToArray());
        return problems.Count == 0 ? null : Results.ValidationProblem(problems);
    }

    private static IEnumerable<(string, string)> Annotations(object dto)
    {
        var results = new List<ValidationResult>();
        Validator.TryValidateObject(dto, new ValidationContext(dto), results, true);
        return results.Select(r => (r.MemberNames.FirstOrDefault() ?? string.Empty, r.ErrorMessage));
    }
}
