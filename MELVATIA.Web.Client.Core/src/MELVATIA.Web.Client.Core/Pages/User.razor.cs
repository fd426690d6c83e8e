/*
 * Loads the user's page from the gateway, edits a JSON deep copy of its user and saves it back
 * with the roles and notifications picked. Edit handles both loaded and saved pages: it snapshots
 * the original DTO and selection flags, which dataUpdated compares against before Save sends
 * anything. The EditContext handler is detached on each rebuild and on dispose.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Core.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MELVATIA.Web.Client.Core.Pages;

/// <summary>
/// A user of the company: the user's fields, organization, job types, roles and notifications. A new user (no id) is
/// saved only with the UserAdd policy.
/// </summary>
public partial class User : IDisposable
{
  [Parameter] public int? userId { get; set; }
  [Inject] private IModalService modalService { get; set; }
  [Inject] private IToastService toastService { get; set; }
  [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }

  private EditContext editContext;

  /// <summary>
  /// The roles' and notifications' selected flags as loaded.
  /// </summary>
  private List<bool> SelectionOriginal { get; set; }

  private UserPageDto PageDto { get; set; }

  private UserDto Dto { get; set; }

  private UserDto DtoOriginal { get; set; }

  /// <summary>
  /// False while Dto is null; otherwise true when the DTO differs by Equals or any role or
  /// notification flag changed since Edit.
  /// </summary>
  private bool dataUpdated => Dto?.Equals(DtoOriginal) == false || SelectionOriginal?.SequenceEqual(Selection()) == false;

  protected override async Task OnInitializedAsync()
  {
    var pageDto = await coreAuthorizedClient.GetUserPage(userId);

    if (pageDto?.UserDto != null)
    {
      Edit(pageDto);
    }
  }

  /// <summary>
  /// Edits a copy of the page's user, with the notifications it receives selected.
  /// </summary>
  private void Edit(UserPageDto pageDto)
  {
    PageDto = pageDto;
    DtoOriginal = PageDto.UserDto;
    Dto = TextJsonSerializer.DeserializeJson<UserDto>(TextJsonSerializer.SerializeJson(DtoOriginal)); //Deepcopy to prevent dirtying the original data.

    foreach (var notificationType in PageDto.NotificationTypes)
    {
      notificationType.isSelected = Dto.NotificationIds.Contains(notificationType.Value);
    }
    // Taken after the notification flags are set from the user, so a freshly loaded page counts as
    // unchanged.
    SelectionOriginal = Selection();

    // After a save, the old context is detached so it no longer calls this page.
    if (editContext != null)
    {
      editContext.OnFieldChanged -= EditContext_OnFieldChanged;
    }

    editContext = new EditContext(Dto);
    editContext.OnFieldChanged += EditContext_OnFieldChanged;
  }

  /// <summary>
  /// Order matters: general roles, permissions, then notifications, compared position by position.
  /// </summary>
  private List<bool> Selection() =>
    PageDto.Roles.General.Concat(PageDto.Roles.Permissions).Select(r => r.Selected).Concat(PageDto.NotificationTypes.Select(n => n.isSelected)).ToList();

  private void SelectJobType(JobTypeEnum jobTypeId, bool selected)
  {
    // Removing first keeps the id from being added twice; with selected false it is only removed.
    Dto.JobTypeIds.Remove(jobTypeId);
    if (selected)
    {
      Dto.JobTypeIds.Add(jobTypeId);
    }
  }

  private void EditContext_OnFieldChanged(object sender, FieldChangedEventArgs e)
  {
    // Clears the division picked under the previous subsidiary so it is not saved with the new
    // one.
    if (e.FieldIdentifier.FieldName == nameof(UserDto.SubsidiaryId))
    {
      Dto.DivisionId = null;
    }
    StateHasChanged();
  }

  private async Task Save()
  {
    Dto.IsUpdated = dataUpdated;

    if (!Dto.IsUpdated)
    {
      toastService.ShowInfo("No Changes Detected.");
      return;
    }

    // Confirmation is asked only for a new deletion; cancelling returns before anything is sent.
    if (Dto.IsDeleted && !DtoOriginal.IsDeleted)
    {
      var parameters = new ModalParameters();
      parameters.Add("MainText", $"Are you sure you want to delete user:  {Dto.Email}.  Deleting can NOT be undone.");
      if ((await modalService.Show<ConfirmDialog>("Delete User", parameters, new ModalOptions { UseCustomLayout = true }).Result).Cancelled) return;
    }

    Dto.NotificationIds = PageDto.NotificationTypes.Where(w => w.isSelected).Select(s => s.Value).ToList();
    PageDto.UserDto = Dto;

    var savedPageDto = await coreAuthorizedClient.SaveUserPage(PageDto);
    if (savedPageDto != null)
    {
      toastService.ShowSuccess("Save Successful");
      // Resets the snapshots, so later edits are compared with the saved data.
      Edit(savedPageDto);
    }
  }

  void IDisposable.Dispose()
  {
    if (editContext != null)
    {
      editContext.OnFieldChanged -= EditContext_OnFieldChanged;
    }
  }
}
