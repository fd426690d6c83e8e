/*
 * Shows one system user for viewing and editing, loads its data on start and saves it through the
 * core client. OnInitializedAsync fetches the page data, keeps the returned user as the baseline
 * and gives the form a separate copy. SetupNotifications marks each notification type as selected
 * or not and records those choices. dataUpdated compares the copy and current selections against
 * that baseline. It drives the unsaved-changes marker and decides whether Save sends anything.
 * After a successful save the returned user becomes the new baseline and the copy, notification
 * snapshot and edit context are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Core.Shared.User;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Authorize(Policy = "SystemAdminsView")]
[Route("/SystemUser/{userId:int?}")]
public class SystemUser : ComponentBase, IDisposable
{
  [Parameter]
  public int? userId { get; set; }

  [Inject]
  private IModalService modalService { get; set; }

  [Inject]
  private IToastService toastService { get; set; }

  [Inject]
  private AuthAuthorizedClient authAuthorizedClient { get; set; }
  
  [Inject]
  private CoreAuthorizedClient coreAuthorizedClient { get; set; }

  private EditContext editContext;

  private Dictionary<NotificationTypeEnum, bool> NotificationsOriginal { get; set; }

  private SystemUserPageDto PageDto { get; set; }

  private UserDto Dto { get; set; }

  private UserDto DtoOriginal { get; set; }

  /// <summary>
  /// True when the edited user differs from the baseline, or when any notification type's
  /// isSelected differs from the value recorded for its key. If there is no snapshot or no type
  /// list, only the user comparison counts. A null Dto gives null == false, which is false, so it
  /// reads as unchanged.
  /// </summary>
  private bool dataUpdated => NotificationsOriginal == null ||
                              PageDto?.NotificationTypes == null
                                ? Dto?.Equals(DtoOriginal) == false
                                : NotificationsOriginal.Join(PageDto.NotificationTypes, po => po.Key, p => p.Value, (po, p) => (po, p))
                                                            .Where(a => a.po.Value != a.p.isSelected)
                                                            .Any() || Dto?.Equals(DtoOriginal) == false;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<PageTitle>(0);
    builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "System User")));
    builder.CloseComponent();

    // The page data or its user may be null, either before loading ends or when the fetch returned
    // nothing; then only the header and busy indicator render.
    if (Dto == null || PageDto == null)
    {
      builder.OpenComponent<PageHeader>(3);
      builder.AddAttribute(4, "Name", "System User");
      builder.CloseComponent();
      builder.AddMarkupContent(5, "\n  ");
      builder.OpenComponent<BusyIndicator>(6);
      builder.CloseComponent();
      return;
    }

    builder.OpenComponent<EditForm>(7);
    builder.AddAttribute(8, "EditContext", editContext);
    builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
    builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
    {
      form.OpenComponent<DataAnnotationsValidator>(11);
      form.CloseComponent();
      form.AddMarkupContent(12, "\n    ");

      form.OpenElement(13, "div");
      form.AddAttribute(14, "class", "row mb-2 position-sticky");

      form.OpenElement(15, "div");
      form.AddAttribute(16, "class", "col-sm-3");
      form.OpenComponent<PageHeader>(17);
      form.AddAttribute(18, "Name", "System User");
      form.CloseComponent();
      form.AddMarkupContent(19, "\n        ");
      form.OpenComponent<ValidationSummary>(20);
      form.CloseComponent();
      form.CloseElement();
      form.AddMarkupContent(21, "\n      ");

      form.OpenElement(22, "div");
      form.AddAttribute(23, "class", "col-sm-9");
      form.OpenElement(24, "div");
      form.AddAttribute(25, "class", "row g-2");

      form.OpenElement(26, "div");
      form.AddAttribute(27, "class", "col col-sm-auto align-content-center");
      form.OpenComponent<UnsavedChangesNotifcation>(28);
      // Recomputed on every render; the field-changed handler calls StateHasChanged, so this
      // marker follows each edit.
      form.AddAttribute(29, "Value", dataUpdated);
      form.CloseComponent();
      form.CloseElement();
      form.AddMarkupContent(30, "\n          ");

      form.OpenElement(31, "div");
      form.AddAttribute(32, "class", "col col-sm text-sm-end");
      // A UserId of 0 or less is treated as a new user, which gets no reset button.
      if (Dto.UserId > 0)
      {
        form.OpenElement(33, "button");
        form.AddAttribute(34, "type", "button");
        form.AddAttribute(35, "class", "btn btn-outline-secondary me-2");
        form.AddAttribute(36, "accesskey", "R");
        form.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendPasswordResetEmail));
        form.AddMarkupContent(38, "<i class=\"fa-solid fa-paper-plane\"></i> Send Password Reset Email");
        form.CloseElement();
      }
      form.AddMarkupContent(39, "<button type=\"submit\" class=\"btn btn-primary me-2\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>\n            ");
      form.AddMarkupContent(40, "<a href=\"/systemusers\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To System Users</a>");
      form.CloseElement();

      form.CloseElement();
      form.CloseElement();
      form.CloseElement();
      form.AddMarkupContent(41, "\n\n    ");

      form.OpenComponent<IndividualInformation>(42);
      form.AddAttribute(43, "Dto", Dto);
      form.AddAttribute(44, "DtoOriginal", DtoOriginal);
      form.AddAttribute(45, "Titles", PageDto.Titles);
      form.CloseComponent();
      form.AddMarkupContent(46, "\n    ");

      form.OpenComponent<SecurityPrivacyAudit>(47);
      form.AddAttribute(48, "Dto", Dto);
      form.AddAttribute(49, "NotificationTypes", PageDto.NotificationTypes);
      form.CloseComponent();
    }));
    builder.CloseComponent();
  }

  protected override async Task OnInitializedAsync()
  {
    PageDto = await coreAuthorizedClient.GetSystemUserPage(userId);

    // A null page leaves Dto null, so rendering stays on the busy indicator.
    if (PageDto == null) return;

    DtoOriginal = PageDto.UserDto;

    if (DtoOriginal != null)
    {
      Dto = TextJsonSerializer.DeserializeJson<UserDto>(TextJsonSerializer.SerializeJson(DtoOriginal)); //Deepcopy to prevent dirtying the original data.

      SetupNotifications();

      // The context wraps the copy, so form edits change Dto while DtoOriginal stays the baseline.
      editContext = new EditContext(Dto);
      editContext.OnFieldChanged += EditContext_OnFieldChanged;
    }
  }

  /// <summary>
  /// The Select lambda sets isSelected on each PageDto.NotificationTypes item as a side effect;
  /// ToDictionary forces it to run. Keys come from Value, so a repeated Value makes ToDictionary
  /// throw.
  /// </summary>
  private void SetupNotifications()
  {
    if (PageDto.NotificationTypes == null) return;

    NotificationsOriginal = PageDto.NotificationTypes
                                   .Select(s =>
                                   {
                                     s.isSelected = Dto.NotificationIds.Contains(s.Value);
                                     return s;
                                   })
                                   .ToDictionary(k => k.Value, v => v.isSelected);
  }

  private void EditContext_OnFieldChanged(object sender, FieldChangedEventArgs e)
  {
    StateHasChanged();
  }

  private async Task Save()
  {
    // The flag is stored on the DTO that is sent, so the server also receives whether anything
    // changed.
    Dto.IsUpdated = dataUpdated;

    if (Dto.IsUpdated)
    {
      // Confirmation is asked only when the user is newly marked deleted; one that was already
      // deleted saves without a prompt.
      if (Dto.IsDeleted && !DtoOriginal.IsDeleted)
      {

        var parameters = new ModalParameters();
        parameters.Add("MainText", $"Are you sure you want to delete user:  {Dto.Email}.  Deleting can NOT be undone.");

        var result = await modalService.Show<ConfirmDialog>("Delete User", parameters, new ModalOptions { UseCustomLayout = true }).Result;

        if (result.Cancelled) return;
      }

      // The selection state of the notification types is written into the DTO just before sending,
      // replacing whatever list it had.
      Dto.NotificationIds = PageDto.NotificationTypes.Where(w => w.isSelected).Select(s => s.Value).ToList();

      var savedDto = await coreAuthorizedClient.SaveSystemUserPage(Dto);
      // When the save returns null nothing is reset, so the edits and the unsaved marker remain.
      if (savedDto != null)
      {
        DtoOriginal = savedDto;

        toastService.ShowSuccess("Save Successful");

      Dto = TextJsonSerializer.DeserializeJson<UserDto>(TextJsonSerializer.SerializeJson(DtoOriginal)); //Deepcopy to prevent dirtying the original data.

      // The snapshot is rebuilt from the saved user's NotificationIds, so the marker clears when
      // the server kept the selections.
      SetupNotifications();

      if (editContext != null)
      {
        // The old context is detached before it is replaced, so it no longer calls back into this
        // page.
        editContext.OnFieldChanged -= EditContext_OnFieldChanged;
      }

      editContext = new EditContext(Dto);
      editContext.OnFieldChanged += EditContext_OnFieldChanged;
    }
  }
  else
  {
    toastService.ShowInfo("No Changes Detected.");
  }
}

  private async Task SendPasswordResetEmail()
{
    // The client returns a boolean, and only true counts as sent.
    var res = await authAuthorizedClient.SendPasswordResetEmail(Dto.UserId);
  if (res)
  {
    toastService.ShowSuccess("Email sent");
  }
  else
  {
    toastService.ShowError("Email failed to send.");
  }
}

  void IDisposable.Dispose()
{
  // Detaches the handler from the current context; editContext is null if the user never loaded.
  if (editContext != null)
  {
    editContext.OnFieldChanged -= EditContext_OnFieldChanged;
  }
}
}
