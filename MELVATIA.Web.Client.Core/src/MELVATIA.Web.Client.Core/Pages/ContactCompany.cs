
/*
 * Shows and edits one company contact, loaded by the optional route id, in a Blazor component
 * whose render tree is built by hand. OnInitializedAsync fetches the page data into
 * PageDtoOriginal and deep-copies it into PageDto, which the EditContext and every form binding
 * edit. Until that copy exists, the render shows only a header and a busy indicator. The
 * unsaved-changes badge and Save both compare the edited customer with the original. A successful
 * save replaces both copies with the server's returned values and builds a fresh EditContext.
 */
namespace MELVATIA.Web.Client.Core.Pages
{
  using System.Threading.Tasks;
  using MELVATIA.Web.Common.UserIdentity;
  using Microsoft.AspNetCore.Authorization;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Authorization;
  using Microsoft.AspNetCore.Components.Forms;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using Microsoft.AspNetCore.Components.Web.Virtualization;
  using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
  using Microsoft.Extensions.Localization;
  using Microsoft.JSInterop;
  using Blazored.FluentValidation;
  using Blazored.Toast.Services;
  using MELVATIA.Web.Common;
  using System;
  using System.Collections.Generic;
  using System.Linq.Expressions;
  using System.Net.Http;
  using System.Text.Json;
  using Blazored.Toast;
  using Blazored.LocalStorage;
  using MELVATIA.Common;
  using MELVATIA.Common.Helpers;
#region Usings
  using MELVATIA.Model;
  using MELVATIA.Infrastructure.Dtos;
  using MELVATIA.Infrastructure.Dtos.Gateway;
  using MELVATIA.Infrastructure.Dtos.Contacts;
  using MELVATIA.Model.Enums;
  using MELVATIA.Web.Client.Common.FormControls;
  using MELVATIA.Web.Client.Common.Helpers;
  using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
  using MELVATIA.Web.Client.Core.Services;
  using MELVATIA.Web.Client.Core.Shared.Contact;
#endregion

  /// <summary>
  /// Both attributes apply, so the user must be signed in and must also satisfy the ContactView
  /// policy; editing rights are checked again inside the render.
  /// </summary>
  [Authorize]
  [Authorize(Policy = "ContactView")]
  [Route("/contacts/company/{Id:int?}")]
  public class ContactCompany : ComponentBase
  {
    /// <summary>
    /// Built from the authentication state in OnInitializedAsync before PageDto is set, so it
    /// already exists whenever BuildForm reads its policies.
    /// </summary>
    private UserClaimBuilder userInfo;
    /// <summary>
    /// Wraps the current PageDto instance; it is recreated on load and after each successful save
    /// so validation state follows the live copy.
    /// </summary>
    private EditContext editContext;

    /// <summary>
    /// Optional route segment passed as-is to GetContactCompanyPage; when it is null the People
    /// section is left out.
    /// </summary>
    [Parameter] public int? Id { get; set; }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Inject]
    private IToastService toastService { get; set; }

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    #region Properties
    public ContactCompanyPageDto PageDto { get; set; }
    /// <summary>
    /// Last snapshot received from the server; it is never bound to inputs and serves only as the
    /// baseline for change detection.
    /// </summary>
    public ContactCompanyPageDto PageDtoOriginal { get; set; }

    /// <summary>
    /// False while PageDto or its CustomerDto is null; otherwise true unless CustomerDto.Equals the
    /// original's CustomerDto, so edits outside CustomerDto never count as changes.
    /// </summary>
    private bool dataUpdated => this.PageDto?.CustomerDto is {} && !this.PageDto.CustomerDto.Equals(this.PageDtoOriginal?.CustomerDto);
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Contact Company")));
      builder.CloseComponent();

      // PageDto stays null when the fetch returns null or a null CustomerDto, so in that case the
      // busy indicator remains on screen.
      if (this.PageDto is null)
      {
        builder.OpenComponent<PageHeader>(3);
        builder.AddAttribute(4, "Name", "Contact Company");
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\n  ");
        builder.OpenComponent<BusyIndicator>(6);
        builder.CloseComponent();
        return;
      }

      builder.OpenComponent<EditForm>(7);
      builder.AddAttribute(8, "EditContext", this.editContext);
      // OnValidSubmit runs Save only after both validators inside the form have passed.
      builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, this.Save));
      // The EditContext argument is ignored; BuildForm reads everything from this component's own
      // fields.
      builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => this.BuildForm));
      builder.CloseComponent();
    }

    private void BuildForm(RenderTreeBuilder builder)
    {
      builder.OpenComponent<DataAnnotationsValidator>(11);
      builder.CloseComponent();
      builder.AddMarkupContent(12, "\n    ");
      builder.OpenComponent<FluentValidationValidator>(13);
      builder.CloseComponent();
      builder.AddMarkupContent(14, "\n    ");

      // Sequence numbers stay unique across the helper methods: the toolbar takes 15–43 and
      // general information takes 47–83, so the diff sees stable positions on every render.
      this.BuildToolbar(builder);

      builder.AddMarkupContent(44, "\n    ");
      builder.OpenElement(45, "fieldset");
      // Disabling the fieldset disables every input inside it, while the toolbar sits outside it,
      // so the Back link stays usable for view-only users.
      builder.AddAttribute(46, "disabled", this.userInfo.UserPolicies.ContactViewOnly);
      this.BuildGeneralInformation(builder);
      builder.CloseElement();

      if (this.Id.HasValue)
      {
        builder.OpenComponent<SectionHeader>(84);
        builder.AddAttribute(85, "Name", "People");
        builder.CloseComponent();
        builder.AddMarkupContent(86, "\n      ");
        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", "row");
        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "col");
        builder.OpenComponent<PeopleList>(91);
        builder.AddAttribute(92, "List", this.PageDto.People);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
      }
    }

    private void BuildToolbar(RenderTreeBuilder builder)
    {
      builder.OpenElement(15, "div");
      builder.AddAttribute(16, "class", "row mb-2 position-sticky");

      builder.OpenElement(17, "div");
      builder.AddAttribute(18, "class", "col-sm-5");
      builder.OpenComponent<PageHeader>(19);
      builder.AddAttribute(20, "Name", "Contact Company");
      builder.CloseComponent();
      builder.AddMarkupContent(21, "\n        ");
      builder.OpenComponent<ValidationSummary>(22);
      builder.CloseComponent();
      builder.CloseElement();

      builder.AddMarkupContent(23, "\n      ");
      builder.OpenElement(24, "div");
      builder.AddAttribute(25, "class", "col-sm-7");
      builder.OpenElement(26, "div");
      builder.AddAttribute(27, "class", "row g-2");

      builder.OpenElement(28, "div");
      builder.AddAttribute(29, "class", "col col-sm-auto align-content-center");
      builder.OpenComponent<UnsavedChangesNotifcation>(30);
      // Evaluated on every render, so the badge updates as soon as a bound value changes.
      builder.AddAttribute(31, "Value", this.dataUpdated);
      builder.CloseComponent();
      builder.CloseElement();

      builder.AddMarkupContent(32, "\n          ");
      builder.OpenElement(33, "div");
      builder.AddAttribute(34, "class", "col col-sm text-sm-end");
      builder.OpenComponent<AuthorizeView>(35);
      builder.AddAttribute(36, "Policy", "ContactAddEditDelete");
      // The Save submit button is rendered only for the ContactAddEditDelete policy; pressing it
      // makes the EditForm validate and then call Save.
      builder.AddAttribute(37, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => content =>
        content.AddMarkupContent(38, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>")));
      builder.CloseComponent();
      builder.AddMarkupContent(39, "\n            ");
      builder.OpenComponent<AuthorizeView>(40);
      builder.AddAttribute(41, "Policy", "ContactView");
      builder.AddAttribute(42, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => content =>
        content.AddMarkupContent(43, "<a href=\"/contacts/companies\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Contact Companies</a>")));
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();
      builder.CloseElement();
      builder.CloseElement();
    }

    private void BuildGeneralInformation(RenderTreeBuilder builder)
    {
      builder.OpenComponent<SectionHeader>(47);
      builder.AddAttribute(48, "Name", "General Information");
      builder.CloseComponent();
      builder.AddMarkupContent(49, "\n      ");
      builder.OpenElement(50, "div");
      builder.AddAttribute(51, "class", "row");

      builder.OpenElement(52, "div");
      builder.AddAttribute(53, "class", "col-sm-6");

      builder.OpenComponent<EditText>(54);
      builder.AddAttribute(55, "PropertyInfo", PropertyReflections.GetCustomerDtoProperty("Name"));
      builder.AddAttribute(56, "ValidationFor", (Expression<Func<string>>)(() => this.PageDto.CustomerDto.Name));
      builder.AddAttribute(57, "Value", this.PageDto.CustomerDto.Name);
      // Each ValueChanged callback writes straight into PageDto.CustomerDto, which is the object
      // dataUpdated compares with the original.
      builder.AddAttribute(58, "ValueChanged", EventCallback.Factory.Create<string>(this, value => this.PageDto.CustomerDto.Name = value));
      builder.AddAttribute(59, "ValueExpression", (Expression<Func<string>>)(() => this.PageDto.CustomerDto.Name));
      builder.CloseComponent();

      builder.AddMarkupContent(60, "\n          ");
      builder.OpenComponent<EditSelect<ContactTypeEnum>>(61);
      builder.AddAttribute(62, "PropertyInfo", PropertyReflections.GetCustomerDtoProperty("ContactTypeId"));
      builder.AddAttribute(63, "ValidationFor", (Expression<Func<ContactTypeEnum>>)(() => this.PageDto.CustomerDto.ContactTypeId));
      builder.AddAttribute(64, "Value", this.PageDto.CustomerDto.ContactTypeId);
      builder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<ContactTypeEnum>(this, value => this.PageDto.CustomerDto.ContactTypeId = value));
      builder.AddAttribute(66, "ValueExpression", (Expression<Func<ContactTypeEnum>>)(() => this.PageDto.CustomerDto.ContactTypeId));
      // The options come from BuildContactTypeOptions, whose sequence numbers 68–72 fill the gap
      // left here.
      builder.AddAttribute(67, "ChildContent", (RenderFragment)this.BuildContactTypeOptions);
      builder.CloseComponent();

      builder.AddMarkupContent(73, "\n          ");
      builder.OpenComponent<EditCheckbox>(74);
      builder.AddAttribute(75, "PropertyInfo", PropertyReflections.GetCustomerDtoProperty("IsActive"));
      builder.AddAttribute(76, "Value", this.PageDto.CustomerDto.IsActive);
      builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => this.PageDto.CustomerDto.IsActive = value));
      builder.AddAttribute(78, "ValueExpression", (Expression<Func<bool>>)(() => this.PageDto.CustomerDto.IsActive));
      builder.CloseComponent();
      builder.CloseElement();

      builder.AddMarkupContent(79, "\n        ");
      builder.OpenElement(80, "div");
      builder.AddAttribute(81, "class", "col-sm-6");
      builder.OpenComponent<AuditFields>(82);
      builder.AddAttribute(83, "Dto", this.PageDto.CustomerDto.AuditFieldsDto);
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();
    }

    private void BuildContactTypeOptions(RenderTreeBuilder builder)
    {
      // A placeholder option with value 0 comes first, ahead of the loaded contact types.
      builder.AddMarkupContent(68, "<option value=\"0\">Select...</option>");
      // Every iteration reuses sequence numbers 69–72, which Blazor allows inside loops; because
      // there is no key, options are matched by position.
      foreach (ContactTypeDto contactType in this.PageDto.ContactTypes)
      {
        builder.OpenElement(69, "option");
        // Marks as selected only the entry whose Id equals the customer's current ContactTypeId.
        builder.AddAttribute(70, "selected", this.PageDto.CustomerDto.ContactTypeId == contactType.Id);
        builder.AddAttribute(71, "value", contactType.Id);
        builder.AddContent(72, contactType.Name);
        builder.CloseElement();
      }
    }

    protected override async Task OnInitializedAsync()
    {
      // The authentication state is awaited first because userInfo has to exist before the form
      // can render.
      var authState = await authenticationStateTask;
      this.userInfo = new UserClaimBuilder(authState.User);
      this.PageDtoOriginal = await this.coreAuthorizedClient.GetContactCompanyPage(Id);
      if (this.PageDtoOriginal?.CustomerDto is not null)
      {
        // The JSON round trip gives PageDto its own object graph. Without it, edits would also
        // change PageDtoOriginal, the comparison would see no difference, and Save would always
        // report no changes.
        this.PageDto = TextJsonSerializer.DeserializeJson<ContactCompanyPageDto>(TextJsonSerializer.SerializeJson(this.PageDtoOriginal));
        this.editContext = new(this.PageDto);
      }
    }

    private async Task Save()
    {
      // The flag is stored on the DTO before sending, so the server receives it together with the
      // data.
      this.PageDto.CustomerDto.IsUpdated = this.dataUpdated;

      if (this.PageDto.CustomerDto.IsUpdated)
      {
        var updatedValues = await this.coreAuthorizedClient.SaveContactCompanyPage(this.PageDto);

        // A null result leaves the edited values and EditContext as they are and shows no toast.
        if (updatedValues is not null)
        {
          this.PageDtoOriginal = updatedValues;

          this.toastService.ShowSuccess("Save Successful");

          // Copying again makes later edits compare against the values just saved; the new
          // EditContext clears old validation messages and modified flags.
          this.PageDto = TextJsonSerializer.DeserializeJson<ContactCompanyPageDto>(TextJsonSerializer.SerializeJson(this.PageDtoOriginal));

          this.editContext = new(this.PageDto);
        }
      }
      else
      {
        // When nothing changed, no request is sent.
        this.toastService.ShowInfo("No Changes Detected.");
      }
    }
  }
}
