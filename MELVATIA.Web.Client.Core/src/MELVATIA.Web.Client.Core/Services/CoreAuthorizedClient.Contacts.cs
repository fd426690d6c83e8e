using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the contact companies list page.</summary>
    public Task<ContactCompaniesPageDto> GetContactCompaniesPage() => Get<ContactCompaniesPageDto>("contacts/companies/page");

    /// <summary>Gets the contact company page (a new company when <paramref name="id"/> is null).</summary>
    public Task<ContactCompanyPageDto> GetContactCompanyPage(int? id) => Get<ContactCompanyPageDto>($"contacts/company/page/{id}");

    /// <summary>Saves the contact company and answers its page as stored.</summary>
    public Task<ContactCompanyPageDto> SaveContactCompanyPage(ContactCompanyPageDto dto) => Post<ContactCompanyPageDto>("contacts/company/page", dto);

    /// <summary>Gets the contact people list page.</summary>
    public Task<ContactPeoplePageDto> GetContactPeoplePage() => Get<ContactPeoplePageDto>("contacts/people/page");

    /// <summary>Gets the contact person page (a new person when <paramref name="id"/> is null).</summary>
    public Task<ContactPersonPageDto> GetContactPersonPage(int? id) => Get<ContactPersonPageDto>($"contacts/person/page/{id}");

    /// <summary>Saves the contact person and answers the person as stored.</summary>
    public Task<PersonDto> SaveContactPersonPage(PersonDto dto) => Post<PersonDto>("contacts/person/page", dto);
}
