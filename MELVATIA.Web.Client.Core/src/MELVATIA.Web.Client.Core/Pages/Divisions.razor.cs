/*
 * Blazor page, limited to users passing the DivisionView policy, that loads divisions for a
 * SmartishTable grid. On initialization it builds string filter operators from the division DTO
 * properties, then fetches the divisions page through the authorized client and keeps its list.
 */
using System.Reflection;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using SmartishTable;
using SmartishTable.Filters;
namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Authorize(Policy = PolicyCode.DivisionView)]
public partial class Divisions : ComponentBase
{
    List<DivisionDto>? list;

    List<PropertyInfo> dtoProperties = PropertyReflections.DivisionDtoProperties;

    List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

    [Inject]
    CoreAuthorizedClient coreAuthorizedClient { get; set; } = default!;

    Root<DivisionDto>? smartishTable;

    Dictionary<string, StringOperators> stringOperators = default!;

    BooleanOperators? activeOperator = BooleanOperators.Yes;
    DateTimeOperators createdDateTimeOperator = DateTimeOperators.Is;
    StringOperators createdByNameOperator;

    protected override async Task OnInitializedAsync()
    {
        // Set before the await so the operators already exist when Blazor renders the component
        // while the request is pending.
        stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties);

        DivisionsPageDto? response = await coreAuthorizedClient.GetDivisionsPage();
        // A null response leaves list null.
        list = response?.List;
    }
}
