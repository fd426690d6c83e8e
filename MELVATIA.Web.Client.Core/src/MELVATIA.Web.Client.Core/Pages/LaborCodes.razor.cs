/*
 * Page that loads its labor code data from the injected client at startup and prepares the table's
 * filter operators. A sort-order modal gets a detached copy of the active items, and the page list
 * is replaced by the modal's result only when the modal is not cancelled.
 */
using System.Reflection;

using Blazored.Modal;
using Blazored.Modal.Services;

using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Client.Core.Modals;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

using SmartishTable;
using SmartishTable.Filters;

namespace MELVATIA.Web.Client.Core.Pages
{
    [Authorize]
    [Authorize(Policy = "LaborCodeView")]
    public partial class LaborCodes
    {
        [Inject]
        private CoreAuthorizedClient coreAuthorizedClient { get; set; }

        [Inject]
        private IModalService modalService { get; set; }


        private List<PropertyInfo> dtoProperties = PropertyReflections.CostCodeDtoProperties;
        private CostCodesPageDto pageDto;

        private List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

        private Root<CostCodeLookupDto> smartishTable;
        private Dictionary<string, StringOperators> stringOperators;
        /// <summary>
        /// Starting filter states: created dates match on or after the chosen value, and the active
        /// filter starts at Active.
        /// </summary>
        private DateTimeOperators createdDateTimeOperator = DateTimeOperators.GreaterThanOrEqual;
        private StringOperators createdByNameOperator;
        private BooleanOperators? activeOperator = BooleanOperators.Active;

        protected override async Task OnInitializedAsync()
        {
            pageDto = await coreAuthorizedClient.GetLaborCodesPage();

            // Builds the string filter operators from the DTO properties, with Contains passed as
            // the default.
            this.stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(this.dtoProperties, StringOperators.Contains);
        }

        private async Task OpenSetSortOrderModal()
        {
            var parameters = new ModalParameters();
            // The JSON round trip gives the modal a separate copy, so its edits leave pageDto.List
            // untouched until confirmed. A null SortOrder becomes Int32.MaxValue and sorts last:
            // orders 2, null, 1 become 1, 2, null, with ties broken by Name.
            parameters.Add("List", TextJsonSerializer.DeserializeJson<List<CostCodeLookupDto>>(TextJsonSerializer.SerializeJson(pageDto.List.Where(w => w.IsActive).OrderBy(o => o.SortOrder ?? Int32.MaxValue).ThenBy(o => o.Name))));

            // Background clicks cannot close the modal.
            var options = new ModalOptions()
            {
                DisableBackgroundCancel = true,
                UseCustomLayout = true
            };

            var formModal = modalService.Show<CostCodeSortOrderModal>("Cost Code Sorting", parameters, options);
            var result = await formModal.Result;
            // A cancelled modal keeps the current list.
            if (!result.Cancelled)
            {
                pageDto.List = result.Data as List<CostCodeLookupDto>;
            }
        }
    }
}
