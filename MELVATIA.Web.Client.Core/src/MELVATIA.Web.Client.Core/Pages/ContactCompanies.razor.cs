/*
 * Backs the authorized contact-companies page and keeps filter state for a table of CustomerDto
 * rows. On initialization it builds per-property string and numeric filter operator maps from
 * reflected DTO properties, then loads the page data through the injected authorized client.
 */
namespace MELVATIA.Web.Client.Core.Pages;

using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SmartishTable.Filters;
using System.Reflection;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;

[Authorize]
[Authorize(Policy = "ContactView")]
[Route("/contacts/companies")]
public partial class ContactCompanies
{
    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; } = null!;

    private readonly List<PropertyInfo> dtoProperties = PropertyReflections.CustomerDtoProperties;
    private readonly List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

    /// <summary>
    /// Null until the awaited request completes, so the page can render without data.
    /// </summary>
    private ContactCompaniesPageDto? pageDto;
    private SmartishTable.Root<CustomerDto>? smartishTable;
    Dictionary<string, StringOperators> stringOperators = null!;
    Dictionary<string, NumericOperators> numericOperators = null!;

    /// <summary>
    /// The active and created-date filters start at All, which applies no filter.
    /// </summary>
    BooleanOperators? activeOperator = BooleanOperators.All;
    DateTimeOperators createdDateTimeOperator = DateTimeOperators.All;
    StringOperators createdByNameOperator;

    int colCount => 5;

    protected override async Task OnInitializedAsync()
    {
        // Built before the await, so the operator maps exist on the first render while the data is
        // still loading.
        stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties);
        numericOperators = SmartishTableHelpers.GetNumericOperatorsForTypeProperties(dtoProperties);

        pageDto = await coreAuthorizedClient.GetContactCompaniesPage();
    }
}
