/*
 * Code-behind for the work-type page, which needs an authenticated user who also satisfies the
 * "WorkTypeView" policy. On initialization it fetches the page data through the injected client,
 * then builds a map of string filter operators from the work-type DTO properties.
 */
using System.Reflection;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Model;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Common;
using MELVATIA.Web.Client.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SmartishTable;
using SmartishTable.Filters;

namespace MELVATIA.Web.Client.Core.Pages
{
    [Authorize]
    [Authorize(Policy = "WorkTypeView")]
    [Route("/worktypes")]
    public partial class WorkTypes
    {
        [Inject]
        CoreAuthorizedClient coreAuthorizedClient { get; set; } = default!;

        /// <summary>
        /// Stays null until the awaited request in OnInitializedAsync returns, so a render before
        /// then has no page data.
        /// </summary>
        private WorkTypesPageDto? pageDto = default!;

        /// <summary>
        /// Only dtoProperties feeds the string operator map built in OnInitializedAsync.
        /// </summary>
        List<PropertyInfo> dtoProperties = PropertyReflections.WorkTypeDtoProperties;
        List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

        private Root<WorkTypeLookupDto> smartishTable = default!;
        private Dictionary<string, StringOperators> stringOperators = default!;
        /// <summary>
        /// Starts at the enum's default value, unlike the neighbouring operators, which are set
        /// explicitly.
        /// </summary>
        private StringOperators createdByNameOperator;
        private DateTimeOperators createdDateTimeOperator = DateTimeOperators.Equal;
        private BooleanOperators? activeOperator = BooleanOperators.Is;

        protected override async Task OnInitializedAsync()
        {
            pageDto = await coreAuthorizedClient.GetWorkTypesPage();
            stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties);
        }
    }
}
