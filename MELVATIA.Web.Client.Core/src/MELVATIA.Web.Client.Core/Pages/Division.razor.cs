/*
 * Code-behind for a Blazor page that loads one division for the optional route id and keeps two
 * copies of it: an untouched original and an edited deep copy. Change detection compares the two
 * copies. OnInitializedAsync must have set both copies before Save runs. Save asks for
 * confirmation only when a delete is newly requested. After the server accepts the save, the
 * returned division becomes the new original, and the page makes a fresh copy and edit context
 * from it.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;

namespace MELVATIA.Web.Client.Core.Pages;
public partial class Division
{
    [Inject] IModalService modalService { get; set; }
    [Inject] IToastService toastService { get; set; }
    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
    [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }
    [Parameter] public int? divisionId { get; set; }
    private UserClaimBuilder userInfo;
    public DivisionPageDto PageDto { get; set; }
    public DivisionDto Dto { get; set; }
    public DivisionDto DtoOriginal { get; set; }
    /// <summary>
    /// Relies on DivisionDto's Equals. When Dto is null, the comparison yields null, and null ==
    /// false is false, so no change is reported.
    /// </summary>
    private bool dataUpdated => Dto?.Equals(DtoOriginal) == false;
    private EditContext editContext;

    protected override async Task OnInitializedAsync()
    {
        var authState = await authenticationStateTask;
        userInfo = new UserClaimBuilder(authState.User);
        
        PageDto = await coreAuthorizedClient.GetDivisionPage(divisionId);

        // The page data is missing here, so Dto and editContext stay null.
        if (PageDto == null)
        {
            return;
        }

        DtoOriginal = PageDto.DivisionDto;

        if (DtoOriginal != null)
        {
            //Must serialize-deserialize because the original will become the source for the changes...
            Dto = TextJsonSerializer.DeserializeJson<DivisionDto>(TextJsonSerializer.SerializeJson(DtoOriginal));
            //We are doing this here because we want a new context when the data reloads...
            editContext = new(Dto);
        }
    }

    private async Task Save()
    {
        // Save assumes Dto and DtoOriginal were set during initialization.
        Dto.IsUpdated = dataUpdated;

        if (Dto.IsUpdated)
        {
            // The dialog appears only on a false-to-true change of IsDeleted. If the division was
            // already deleted in the original, the save proceeds without asking.
            if (Dto.IsDeleted && !DtoOriginal.IsDeleted)
            {
                var parameters = new ModalParameters(); parameters.Add("MainText", $"Are you sure you want to delete division:  {Dto.Name}.  Deleting can NOT be undone.");
                ModalOptions options = new() { UseCustomLayout = true };
                var modal = modalService.Show<ConfirmDialog>("Delete Division", parameters, options);
                var result = await modal.Result;
                // On cancel nothing is saved, and Dto keeps its edits, including IsDeleted.
                if (result.Cancelled) return;
            }

            var savedDto = await coreAuthorizedClient.SaveDivisionPage(Dto);

            // When the save returns null, both copies stay as they are and no toast is shown.
            if (savedDto != null)
            {
                DtoOriginal = savedDto;

                toastService.ShowSuccess("Save Successful");

                //Must serialize-deserialize because the original will become the source for the changes...
                Dto = TextJsonSerializer.DeserializeJson<DivisionDto>(TextJsonSerializer.SerializeJson(DtoOriginal));
                //We are doing this here because we want a new context when the data reloads...
                editContext = new(Dto);
            }
        }
        else
        {
            toastService.ShowInfo("No Changes Detected.");
        }
    }
}
