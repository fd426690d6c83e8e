// Stand-in for the MELVATIA backend gateway, which cannot be had here.

using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Contacts pages.
/// </summary>
public static class ContactsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapContactsEndpoints(this WebApplication app)
    {
        app.MapGet("contacts/companies/page", (GatewayData data) => new ContactCompaniesPageDto { List = data.Customers });
        app.MapGet("contacts/company/page/{id:int?}", (int? id, GatewayData data) =>
            id is null || data.Customers.Any(c => c.Id == id) ? Results.Ok(CompanyPage(data, id)) : Results.NotFound());
        app.MapPost("contacts/company/page", (ContactCompanyPageDto page, GatewayData data, HttpContext context) =>
        {
            var dto = page.CustomerDto;
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                GatewayData.Store(data.Customers, dto, c => c.Id, (c, id) => c.Id = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
                foreach (var person in data.People.Where(p => p.CustomerId == dto.Id))
                    (person.CustomerName, person.CustomerIsActive) = (dto.Name, dto.IsActive);
            }
            return Results.Ok(CompanyPage(data, dto.Id));
        });

        app.MapGet("contacts/people/page", (GatewayData data) => new ContactPeoplePageDto { List = data.People });
        app.MapGet("contacts/person/page/{id:int?}", (int? id, GatewayData data) =>
            (id is null ? new PersonDto { IsActive = true, AuditFieldsDto = new() } : data.People.FirstOrDefault(p => p.Id == id)) is { } person
                ? Results.Ok(new ContactPersonPageDto
                {
                    PersonDto = person,
                    ContactCompanies = data.Customers.Where(c => c.IsActive).Select(c => new SelectOptionDto<int> { Value = c.Id, Text = c.Name }).ToList(),
                })
                : Results.NotFound());
        app.MapPost("contacts/person/page", (PersonDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                var customer = data.Customers.FirstOrDefault(c => c.Id == dto.CustomerId);
                (dto.CustomerName, dto.CustomerIsActive) = (customer?.Name, customer?.IsActive == true);
                GatewayData.Store(data.People, dto, p => p.Id, (p, id) => p.Id = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
            }
            return Results.Ok(dto);
        });
    }

    private static ContactCompanyPageDto CompanyPage(GatewayData data, int? id) => new()
    {
        CustomerDto = data.Customers.FirstOrDefault(c => c.Id == id) ?? new CustomerDto { IsActive = true, AuditFieldsDto = new() },
        ContactTypes = GatewayData.ContactTypes(),
        People = data.People.Where(p => p.CustomerId == id).ToList(),
    };
}
