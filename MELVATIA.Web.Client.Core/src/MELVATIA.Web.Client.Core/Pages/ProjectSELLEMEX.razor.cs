/*
 * Blazor page logic that loads a project's interconnection page data, keeps an editable copy of
 * its details beside the loaded original, and saves or removes the link to a selected external
 * project through CoreAuthorizedClient. Unsaved changes are found by comparing the copy with the
 * original through Equals. After each load, save or removal, the copy is rebuilt by a JSON
 * round-trip and a new EditContext is bound to it. The page hooks StateHasChanged to the cascaded
 * layout's DtoUpdated event for its lifetime and sends the project id and header reloads to that
 * layout.
 */
using System.Linq.Expressions;
using System.Text.Json;
using Blazored.Modal;
using Blazored.Modal.Services;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Web.Client.Common.Layouts;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Core.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MELVATIA.Common;
using MELVATIA.Common.Resources;
using Blazored.Toast.Services;

namespace MELVATIA.Web.Client.Core.Pages;

public partial class ProjectSELLEMEX : ComponentBase, IDisposable
{
    [Inject]
    private IToastService toastService { get; set; } = null!;

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; } = null!;

    [Inject]
    private IModalService modalService { get; set; } = null!;

    [Inject]
    private IStringLocalizer<SharedResource> SharedLocalizer { get; set; } = null!;

    [Parameter]
    public int projectId { get; set; }

    [CascadingParameter(Name = "Layout")]
    public MainLayoutSideBarNav Layout { get; set; } = null!;

    private EditContext? editContext;

    public SELLEMEXDetailsDto Dto { get; set; } = null!;
    public SELLEMEXDetailsDto DtoOriginal { get; set; } = null!;
    public SELLEMEXInterconnectionPageDto PageDto { get; set; } = null!;

    /// <summary>
    /// Null-safe comparison: when Dto is null, the expression null == false is false, so the page
    /// reports no changes.
    /// </summary>
    private bool dataUpdated => Dto?.Equals(DtoOriginal) == false;

    private int? SellemexProjectID
    {
        get => Dto.SellemexProjectID;
        set
        {
            // Reacts only to a real change of value, so assigning the same id leaves
            // SellemexProjectNotInSELLEMEX alone.
            if (Dto.SellemexProjectID != value)
            {
                Dto.SellemexProjectID = value;
                SELLEMEXProjectIdChangeEvent();
            }
        }
    }

    private decimal? EstimatedCompositeRatePercentage
    {
        get
        {
            int factor = 100;
            // Yields the relative change of the composite rate against the contract's original
            // rate, or null if either rate is null. For example, a rate of 110 against an original
            // of 100 gives (110 - 100) / 100 = 0.1, and the return line turns that into 10.
            var percentage = PageDto.SELLEMEXDetails.CompositeRate is not null && PageDto.Contract.OriginalCompositeRate is not null ? ((decimal)PageDto.SELLEMEXDetails.CompositeRate.Value - PageDto.Contract.OriginalCompositeRate) / PageDto.Contract.OriginalCompositeRate : null;
            // Multiplying null by the factor keeps it null, so a missing rate shows as no value.
            return percentage * factor;
        }
    }

    protected override void OnInitialized()
    {
        // Re-renders this page whenever the layout signals that its data changed.
        Layout.DtoUpdated += StateHasChanged;
    }

    protected override async Task OnParametersSetAsync()
    {
        // Only positive ids go to the layout, but the page data is fetched for any id.
        if (projectId > 0) { Layout.SetProjectId(projectId); }

        PageDto = await coreAuthorizedClient.GetSELLEMEXInterconnectionPage(projectId, true);
        if (PageDto == null)
        {
            return;
        }
        DtoOriginal = PageDto.SELLEMEXDetails;
        if (DtoOriginal != null)
        {
            // The JSON round-trip gives a separate instance, so edits to Dto never change
            // DtoOriginal, which dataUpdated compares against.
            Dto = TextJsonSerializer.DeserializeJson<SELLEMEXDetailsDto>(TextJsonSerializer.SerializeJson(DtoOriginal))!;
            SetupProjectSelection();
        }
    }

    private void SetupProjectSelection()
    {
        // Each time Dto is replaced, a new EditContext is needed, because the old one stays bound
        // to the previous instance.
        editContext = new EditContext(Dto);
    }

    private async Task Save()
    {
        if (dataUpdated)
        {
            if (Dto.SellemexProjectID > 0)
            {
                // Compares the layout's project number with that of the chosen external project,
                // and asks the user to confirm if they differ.
                if (Layout.Dto.ProjectNumber != PageDto.SELLEMEXProjects.Where(x => x.IdProject == Dto.SellemexProjectID).First().ProjectNumber)
                {
                    ModalParameters parameters = new();
                    parameters.Add("MainText", "The project numbers do not match. Are you sure you want to connect this project?");
                    var result = await modalService.Show<ConfirmDialog>("Confirm Connection", parameters, new ModalOptions() { UseCustomLayout = true }).Result;
                    // When the dialog is cancelled, nothing is sent and the edits stay pending.
                    if (result.Cancelled)
                    {
                        return;
                    }
                }
            }
            // When the call returns null, the page state is left as it was and no toast is shown.
            var returnedDto = await coreAuthorizedClient.AddSELLEMEXProjectConnection(Dto);
            if (returnedDto != null)
            {
                await Layout.LoadProjectHeader();
                DtoOriginal = returnedDto;
                PageDto.SELLEMEXDetails = returnedDto;
                if (DtoOriginal != null)
                {
                    Dto = TextJsonSerializer.DeserializeJson<SELLEMEXDetailsDto>(TextJsonSerializer.SerializeJson(DtoOriginal))!;
                    SetupProjectSelection();
                }
                toastService.ShowSuccess("Save Successful");
            }
        }
        else
        {
            toastService.ShowInfo("No Changes Detected.");
        }
    }

    private async Task RemoveConnection()
    {
        if (await coreAuthorizedClient.RemoveSELLEMEXProjectConnection(projectId))
        {
            // Clears the link on the original and on the layout, then rebuilds the copy, so the
            // page shows no link and reports no pending changes.
            DtoOriginal.SellemexProjectID = null;
            Layout.Dto.SELLEMEXProjectId = null;
            Dto = TextJsonSerializer.DeserializeJson<SELLEMEXDetailsDto>(TextJsonSerializer.SerializeJson(DtoOriginal))!;
            SetupProjectSelection();
        }
    }

    private Task<IEnumerable<SellemexProjectDto>> SearchSELLEMEXProjects(string searchText)
    {
        IQueryable<SellemexProjectDto> sellemexProjects = PageDto.SELLEMEXProjects.AsQueryable();

        // Filtering runs in memory on the loaded list. An empty or null search text returns every
        // project.
        if (!string.IsNullOrEmpty(searchText))
        {
            sellemexProjects = sellemexProjects.Where(w => w.ProjectName.Contains(searchText, StringComparison.InvariantCultureIgnoreCase) || w.ProjectNumber.Contains(searchText, StringComparison.InvariantCultureIgnoreCase));
        }

        return Task.FromResult(sellemexProjects.AsEnumerable());
    }

    public int? SELLEMEXProjectBindConverter(SellemexProjectDto? dto)
    {
        // Maps a picked project to its id; clearing the picker yields null.
        return dto?.IdProject;
    }

    public bool SELLEMEXProjectIdHasChanged()
    {
        // Returns true only for a positive id, not for a comparison with the original.
        return Dto.SellemexProjectID > 0;
    }

    public void SELLEMEXProjectIdChangeEvent()
    {
        if (Dto.SellemexProjectID > 0)
        {
            Dto.SellemexProjectNotInSELLEMEX = false;
        }
    }

    void IDisposable.Dispose()
    {
        // Detaches the handler so the layout no longer re-renders this disposed component.
        Layout.DtoUpdated -= StateHasChanged;
    }
}
