using System.Reflection;
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using SmartishTable.Filters;

namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Authorize(Policy = "SubsidiaryView")]
[Route("/subsidiary/{subsidiaryId:int?}")]
public partial class Subsidiary
{
  #region Injections

  [Inject] IToastService toastService { get; set; } = null!;
	[Inject] IModalService modalService { get; set; } = null!;
	[Inject] CoreAuthorizedClient coreAuthorizedClient { get; set; } = null!;

  #endregion

  #region Parameters

  // Parameters with Public Setters
  [Parameter] public int? subsidiaryId { get; set; }

  // Cascading Parameters
  [CascadingParameter] Task<AuthenticationState>? authenticationStateTask { get; set; }

  #endregion Parameters

  // Class fields
  UserClaimBuilder userInfo = null!;

  // Page DTOs
  public SubsidiaryPageDto? PageDto { get; set; }
  /// <summary>
  /// Snapshot of the page as loaded or as last returned by a save. Its Divisions is set to null
  /// before it is cloned, so the edited copy never carries the division list.
  /// </summary>
  public SubsidiaryPageDto? PageDtoOriginal { get; set; }

  /// <summary>
  /// Divisions as loaded or as last returned by a save, kept apart from the two page DTOs.
  /// </summary>
  public List<DivisionDto>? Divisions { get; set; }

  /// <summary>
  /// With no DivisionDto on the page only the subsidiary is compared; otherwise a change in either
  /// section counts.
  /// </summary>
  private bool dataUpdated =>
      PageDto?.DivisionDto is null
    ? subsidiaryUpdated
    : subsidiaryUpdated || divisionUpdated;

  /// <summary>
  /// False when PageDto or its SubsidiaryDto is null: the null-conditional chain yields null, and
  /// null == false is false.
  /// </summary>
  private bool subsidiaryUpdated => PageDto?.SubsidiaryDto?.Equals(PageDtoOriginal?.SubsidiaryDto) == false;

  private bool divisionUpdated => PageDto?.DivisionDto?.Equals(PageDtoOriginal?.DivisionDto) == false;

  //SmartishTable fields
  private List<PropertyInfo> dtoProperties = PropertyReflections.DivisionDtoProperties;
	private StringOperators nameOperator = StringOperators.Contains;
	private StringOperators codeOperator = StringOperators.Contains;
	private BooleanOperators? activeOperator = BooleanOperators.IsTrue;

	// EditForm fields
	private EditContext? editContext = null;

  /// <summary>
  /// Load the page data and clone it for editing.
  /// </summary> 
  protected override async Task OnInitializedAsync()
  {
    // User Claim Builder based on AutheticationState
    var authState = await authenticationStateTask!;
    userInfo = new UserClaimBuilder(authState.User);
    // Get Subsidiary Page
    PageDtoOriginal = await coreAuthorizedClient.GetSubsidiaryPage(subsidiaryId);
    // With no page, PageDto and editContext stay null.
    if (PageDtoOriginal == null)
      return;
    Divisions = PageDtoOriginal.Divisions;
    // Cleared before the clone below, so PageDto is built without the division list.
    PageDtoOriginal.Divisions = null;
    // Without a SubsidiaryDto there is nothing to edit, and PageDto and editContext stay null.
    if (PageDtoOriginal?.SubsidiaryDto is not null)
    {
      // Clone DTO to PageDto
      PageDto = TextJsonSerializer.DeserializeJson<SubsidiaryPageDto>(TextJsonSerializer.SerializeJson(PageDtoOriginal));
      // Assign EditForm Model
      editContext = new EditContext(PageDto);
    }
  }

  /// <summary>
  /// Requires PageDto and its SubsidiaryDto to be set. Each section's IsUpdated flag is set before
  /// the API call so the save can tell which sections changed. If the save returns null, the edits
  /// stay in PageDto and the original is kept.
  /// </summary>
  private async Task Save()
  {
    // Determine what sections are updated
    PageDto!.SubsidiaryDto!.IsUpdated = subsidiaryUpdated;
    if (PageDto?.DivisionDto is not null)
      PageDto.DivisionDto.IsUpdated = divisionUpdated;
    // Check if the Subsidiary or its new Division is Updated
    if (dataUpdated)
    {
      // Assert if the Subsidiary is deleted and was not previously
      if ((PageDto.SubsidiaryDto.IsDeleted == true) && (PageDtoOriginal!.SubsidiaryDto?.IsDeleted == false))
      {
        // Create dialog parameters
        var parameters = new ModalParameters();
        // Confirmation is asked only when the delete flag is newly set, not when the subsidiary
        // was already deleted.
        parameters.Add("MainText", "Are you sure you want to delete subsidiary:  " + PageDto.SubsidiaryDto.Name +
          ".  Deleting can NOT be undone and will remove all related divisions.");
        // Show dialog
        var result = await modalService.Show<ConfirmDialog>("Delete Subsidiary", parameters, new ModalOptions { UseCustomLayout = true }).Result;
        // If the user cancels, get out of the method
        if (result.Cancelled)
          return;
      }
      // API Call
      var returnData = await coreAuthorizedClient.SaveSubsidiaryPage(PageDto);
      // Assert that the Post worked
      if (returnData is not null)
      {
				// Make values the same
				PageDtoOriginal = returnData;
				// Assert if any divisions were returned
				if (PageDtoOriginal.Divisions is not null)
				{
					// Set the original divisions && clear off the property for Deep Equals
					Divisions = PageDtoOriginal.Divisions;
					PageDtoOriginal.Divisions = null;
				}
				// Notify success
				toastService.ShowSuccess("Save Successful");
        // Clone DTO to PageDto
        PageDto = TextJsonSerializer.DeserializeJson<SubsidiaryPageDto>(TextJsonSerializer.SerializeJson(PageDtoOriginal));
        // Assign EditForm Model
        editContext = new EditContext(PageDto);
      }
    }
    else
      toastService.ShowInfo("No Changes Detected.");
  }
}
