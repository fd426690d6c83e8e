/*
 * Edits a single work type lookup: its name, its optional mapping to a work type chosen from a
 * list, and its active flag. `OnInitializedAsync` loads the page data for the route id and keeps
 * the loaded record in `dtoOriginal`. The form binds to `dto`, a separate copy made by a JSON
 * round trip. `dataUpdated` compares the two to drive the unsaved-changes marker and to decide
 * whether `Save` calls the server. After a successful save, the server's response becomes the new
 * original, and the copy and `EditContext` are rebuilt from it.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.FormControls;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace MELVATIA.Web.Client.Core.Pages
{
  [Authorize]
  [Authorize(Policy = "WorkTypeView")]
  [Route("/worktype")]
  [Route("/worktype/{worktypelookupId:int}")]
  public class WorkType : ComponentBase
  {
    [CascadingParameter]
    private BlazoredModalInstance BlazoredModal { get; set; }
    [Parameter]
    public int? WorkTypeLookupId { get; set; }
    [Inject] private IToastService toastService { get; set; }
    [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    private WorkTypePageDto pageDto { get; set; }

    private EditContext editContext;
    /// <summary>
    /// Holds the loaded or last-saved record and is never bound to the form, so it stays the
    /// baseline that edits are compared against.
    /// </summary>
    private WorkTypeLookupDto dtoOriginal;
    /// <summary>
    /// The working copy that every form field writes into; it must be a separate object from
    /// `dtoOriginal`, or the comparison could never report a difference.
    /// </summary>
    private WorkTypeLookupDto dto;

    /// <summary>
    /// False while `dto` is null, because the null-conditional yields null and null == false is
    /// false; otherwise it is true when `Equals` says the copy no longer matches the original.
    /// </summary>
    private bool dataUpdated => dto?.Equals(dtoOriginal) == false;

    public List<WorkTypeLookupDto> DefaultWorkTypesDto { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Work Type")));
      builder.CloseComponent();

      // This branch also covers a failed load: if the client returns null, `pageDto` stays null
      // and the busy indicator remains.
      if (pageDto == null)
      {
        builder.OpenComponent<PageHeader>(3);
        builder.AddAttribute(4, "Name", "Work Type");
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n  ");
        builder.OpenComponent<BusyIndicator>(6);
        builder.CloseComponent();
        return;
      }

      builder.OpenComponent<EditForm>(7);
      builder.AddAttribute(8, "EditContext", editContext);
      // `Save` runs only after both validators accept the form; invalid input is reported in the
      // `ValidationSummary` instead.
      builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
      builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
      {
        form.OpenComponent<DataAnnotationsValidator>(11);
        form.CloseComponent();
        form.AddMarkupContent(12, "\n    ");
        form.OpenComponent<FluentValidationValidator>(13);
        form.CloseComponent();
        form.AddMarkupContent(14, "\n    ");

        form.OpenElement(15, "div");
        form.AddAttribute(16, "class", "row mb-2 position-sticky");

        form.OpenElement(17, "div");
        form.AddAttribute(18, "class", "col-sm-5");
        form.OpenComponent<PageHeader>(19);
        form.AddAttribute(20, "Name", "Work Type");
        form.CloseComponent();
        form.AddMarkupContent(21, "\n        ");
        form.OpenComponent<ValidationSummary>(22);
        form.CloseComponent();
        form.CloseElement();
        form.AddMarkupContent(23, "\n      ");

        form.OpenElement(24, "div");
        form.AddAttribute(25, "class", "col-sm-7");
        form.OpenElement(26, "div");
        form.AddAttribute(27, "class", "row g-2");

        form.OpenElement(28, "div");
        form.AddAttribute(29, "class", "col col-sm-auto align-content-center");
        form.OpenComponent<UnsavedChangesNotifcation>(30);
        // Recomputed on each render, so the marker follows edits as the bound callbacks change
        // `dto`.
        form.AddAttribute(31, "Value", dataUpdated);
        form.CloseComponent();
        form.CloseElement();
        form.AddMarkupContent(32, "\n          ");

        form.OpenElement(33, "div");
        form.AddAttribute(34, "class", "col col-sm text-sm-end");
        form.OpenComponent<AuthorizeView>(35);
        form.AddAttribute(36, "Policy", "WorkTypeAddEditDelete");
        // Only users with the `WorkTypeAddEditDelete` policy get the submit button; others can
        // view the form but cannot save it.
        form.AddAttribute(37, "ChildContent", (RenderFragment<AuthenticationState>)(AuthContext => content =>
          content.AddMarkupContent(38, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>")));
        form.CloseComponent();
        form.AddMarkupContent(39, "\n            ");
        form.AddMarkupContent(40, "<a href=\"/worktypes\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Work Types</a>");
        form.CloseElement();

        form.CloseElement();
        form.CloseElement();
        form.CloseElement();
        form.AddMarkupContent(41, "\n    ");

        form.OpenElement(42, "div");
        form.AddAttribute(43, "class", "row");

        form.OpenElement(44, "div");
        form.AddAttribute(45, "class", "col-sm-6");

        form.OpenComponent<EditText>(46);
        form.AddAttribute(47, "PropertyInfo", PropertyReflections.GetWorkTypeDtoProperty("Name"));
        // `ValidationFor` and `ValueExpression` point at the same `dto` property, so validation
        // messages attach to the field being edited.
        form.AddAttribute(48, "ValidationFor", (Expression<Func<string>>)(() => dto.Name));
        form.AddAttribute(49, "Value", dto.Name);
        form.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, value => dto.Name = value));
        form.AddAttribute(51, "ValueExpression", (Expression<Func<string>>)(() => dto.Name));
        form.CloseComponent();
        form.AddMarkupContent(52, "\n\n        ");

        form.OpenComponent<EditSelect<int?>>(53);
        form.AddAttribute(54, "PropertyInfo", PropertyReflections.GetWorkTypeDtoProperty("WorkTypeId"));
        form.AddAttribute(55, "ValidationFor", (Expression<Func<int?>>)(() => dto.WorkTypeId));
        form.AddAttribute(56, "Value", dto.WorkTypeId);
        form.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => dto.WorkTypeId = value));
        form.AddAttribute(58, "ValueExpression", (Expression<Func<int?>>)(() => dto.WorkTypeId));
        form.AddAttribute(59, "ChildContent", (RenderFragment)(options =>
        {
          options.OpenElement(60, "option");
          // This first option carries an empty value and stands for leaving the lookup unmapped,
          // in which case `WorkTypeId` is null.
          options.AddAttribute(61, "value");
          options.AddContent(62, "*Not Mapped*");
          options.CloseElement();
          foreach (var workType in pageDto.List)
          {
            options.OpenElement(63, "option");
            // Marks the option whose id equals the current `WorkTypeId`; with a null id no entry
            // matches, so the unmapped option stays selected.
            options.AddAttribute(64, "selected", dto.WorkTypeId == workType.WorkTypeId);
            options.AddAttribute(65, "value", workType.WorkTypeId);
            options.AddContent(66, workType.Name);
            options.CloseElement();
          }
        }));
        form.CloseComponent();
        form.AddMarkupContent(67, "\n        ");

        form.OpenComponent<EditCheckbox>(68);
        form.AddAttribute(69, "PropertyInfo", PropertyReflections.GetWorkTypeDtoProperty("IsActive"));
        form.AddAttribute(70, "Value", dto.IsActive);
        form.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dto.IsActive = value));
        form.AddAttribute(72, "ValueExpression", (Expression<Func<bool>>)(() => dto.IsActive));
        form.CloseComponent();

        form.CloseElement();
        form.AddMarkupContent(73, "\n      ");

        form.OpenElement(74, "div");
        form.AddAttribute(75, "class", "col-sm-6");
        form.OpenComponent<AuditFields>(76);
        form.AddAttribute(77, "Dto", dto.AuditFieldsDto);
        form.CloseComponent();
        form.CloseElement();

        form.CloseElement();
      }));
      builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
      pageDto = await coreAuthorizedClient.GetWorkTypePage(WorkTypeLookupId);
      if (pageDto == null)
        return;

      dtoOriginal = pageDto.Dto;
      if (pageDto != null)
      {
        // Serializing and deserializing produces an independent copy of the record, so edits to
        // `dto` leave `dtoOriginal` untouched.
        dto = TextJsonSerializer.DeserializeJson<WorkTypeLookupDto>(TextJsonSerializer.SerializeJson(dtoOriginal));
        // The `EditContext` has to wrap the same object the fields write to, or validation would
        // check stale data.
        editContext = new EditContext(dto);
      }
    }

    private async Task Save()
    {
      // The change flag is stored on the DTO itself before it is sent, and it is also what decides
      // here whether a request is made at all.
      dto.IsUpdated = dataUpdated;
      if (dto.IsUpdated)
      {
        var response = await coreAuthorizedClient.SaveWorkType(dto);
        // A null response leaves the user's edits and the existing baseline in place, with no
        // toast, so the form stays dirty.
        if (response is not null)
        {
          dtoOriginal = response;
          toastService.ShowSuccess("Save Successful");

          // The copy and context are rebuilt from the server's response so the form shows the
          // saved values and `dataUpdated` drops back to false.
          dto = TextJsonSerializer.DeserializeJson<WorkTypeLookupDto>(TextJsonSerializer.SerializeJson(dtoOriginal));
          editContext = new EditContext(dto);
        }
      }
      else
      {
        // When nothing differs from the original, no request is sent and the user gets this notice
        // instead.
        toastService.ShowInfo("No Changes Detected.");
      }
    }
  }
}
