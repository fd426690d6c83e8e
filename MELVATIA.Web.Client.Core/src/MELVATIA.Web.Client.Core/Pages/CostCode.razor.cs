/*
 * Loads a cost code lookup for editing and saves it only when it has changed. On load, the page
 * data's dto is kept as the original, and an edited copy is bound to an EditContext. Save compares
 * the copy with the original; after a successful save, the server's result becomes the new
 * original and a fresh copy replaces the old one.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Web.Client.Common;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Route("/costcode")]
[Route("/costcode/{costcodelookupId:int}")]
[Authorize(Policy = "CostCodeView")]
public partial class CostCode
{
    [CascadingParameter] private BlazoredModalInstance BlazoredModal { get; set; }
    [Parameter] public int? CostCodeLookupId { get; set; }

    private EditContext editContext;
    private CostCodeLookupDto dtoOriginal;
    private CostCodeLookupDto dto;

    private Infrastructure.Dtos.Gateway.CostCodePageDto pageDto { get; set; }
    [Inject] IToastService toastService { get; set; }
    [Inject] CoreAuthorizedClient coreAuthorizedClient { get; set; }


    /// <summary>
    /// False when there is no copy, because null compared with false is false.
    /// </summary>
    private bool dataUpdated
    {
        get
        {
            return dto?.Equals(dtoOriginal) == false;
        }
    }

    protected override async Task OnInitializedAsync()
    {
        pageDto = await coreAuthorizedClient.GetCostCodePage(CostCodeLookupId);
        // When no page data comes back, the copy and the EditContext stay null.
        if (pageDto == null) { return; }

        dtoOriginal = pageDto.Dto;

        if (pageDto != null)
        {
            // A JSON round trip makes a separate copy, so edits do not change the original used
            // for comparison.
            dto = dtoOriginal.SerializeJson().DeserializeJson<CostCodeLookupDto>();
            editContext = new EditContext(dto);
        }
    }

    private async Task Save()
    {
        dto.IsUpdated = dataUpdated;

        if (dto.IsUpdated)
        {
            var dtoResult = await coreAuthorizedClient.SaveCostCode(dto);

            if (dtoResult != null)
            {
                dtoOriginal = dtoResult;
                toastService.ShowSuccess("Save Successful");
                dto = dtoOriginal.SerializeJson().DeserializeJson<CostCodeLookupDto>();
                editContext = new EditContext(dto);
            }
            else
            {
                // The original and the edited copy are both kept, so the user's changes remain for
                // another try.
                toastService.ShowError("There was an error saving your cost code.  Please try again");
            }
        }
        else
        {
            toastService.ShowInfo("No Changes Detected.");
        }
    }
}
