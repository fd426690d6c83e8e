/*
 * Renders a page for viewing and editing one contact person, building its render tree by hand.
 * OnInitializedAsync loads a page DTO through the authorized client. It keeps the returned person
 * as DtoOriginal and binds a JSON-cloned working copy, Dto, to an EditContext. Until the page DTO
 * arrives, BuildRenderTree shows only a header and a busy indicator; after that it shows the form
 * from BuildForm, whose field components write straight into Dto. dataUpdated compares the two
 * copies to drive the unsaved-changes indicator and to decide whether Save posts anything. After a
 * successful save, the server response becomes the new original and is cloned again.
 */
using Blazored.FluentValidation;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Common.FormControls;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Text.Json;

#nullable disable
namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Authorize(Policy = "ContactView")]
[Route("/contacts/person/{Id:int?}")]
public class ContactPerson : ComponentBase
{
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; } = default!;

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    [Inject]
    private IToastService toastService { get; set; }

    public ContactPersonPageDto PageDto { get; set; }
    public PersonDto? Dto { get; set; }
    public PersonDto? DtoOriginal { get; set; }
    private UserClaimBuilder userInfo;
    EditContext editContext;
    /// <summary>
    /// Uses PersonDto's Equals against the untouched copy. It is false while Dto is null, because a
    /// null result from ?. is not equal to false.
    /// </summary>
    private bool dataUpdated => Dto?.Equals(DtoOriginal) == false;

    [Parameter]
    public int? Id { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      // Sequence numbers are fixed per source position so the renderer can diff frames between
      // renders.
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Contact Person")));
      builder.CloseComponent();

      // PageDto stays null until OnInitializedAsync finishes, and stays null for good if the
      // client returns null.
      if (PageDto is null)
      {
        builder.OpenComponent<PageHeader>(3);
        builder.AddAttribute(4, "Name", "Contact Person");
        builder.CloseComponent();
        builder.OpenComponent<BusyIndicator>(6);
        builder.CloseComponent();
        return;
      }

      builder.OpenComponent<EditForm>(7);
      builder.AddAttribute(8, "EditContext", editContext);
      builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
      // The form body is produced by BuildForm on every render, so it always reads the current Dto
      // and dataUpdated. The EditContext argument is not used.
      builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildForm(formBuilder)));
      builder.CloseComponent();
    }

    private void BuildForm(RenderTreeBuilder builder)
    {
      // Both validators attach to the EditForm's EditContext, so data-annotation and Fluent rules
      // are checked together before OnValidSubmit fires.
      builder.OpenComponent<DataAnnotationsValidator>(11);
      builder.CloseComponent();
      builder.OpenComponent<FluentValidationValidator>(13);
      builder.CloseComponent();

      builder.OpenElement(15, "div");
      builder.AddAttribute(16, "class", "row mb-2 position-sticky");

      builder.OpenElement(17, "div");
      builder.AddAttribute(18, "class", "col-sm-5");
      builder.OpenComponent<PageHeader>(19);
      builder.AddAttribute(20, "Name", "Contact Person");
      builder.CloseComponent();
      builder.OpenComponent<ValidationSummary>(22);
      builder.CloseComponent();
      builder.CloseElement();

      builder.OpenElement(24, "div");
      builder.AddAttribute(25, "class", "col-sm-7");
      builder.OpenElement(26, "div");
      builder.AddAttribute(27, "class", "row g-2");

      builder.OpenElement(28, "div");
      builder.AddAttribute(29, "class", "col col-sm-auto align-content-center");
      builder.OpenComponent<UnsavedChangesNotifcation>(30);
      // Re-evaluated on each render, so the notification follows edits made through the field
      // components.
      builder.AddAttribute(31, "Value", dataUpdated);
      builder.CloseComponent();
      builder.CloseElement();

      builder.OpenElement(33, "div");
      builder.AddAttribute(34, "class", "col col-sm text-sm-end");
      builder.OpenComponent<AuthorizeView>(35);
      builder.AddAttribute(36, "Policy", "ContactAddEditDelete");
      builder.AddAttribute(37, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => buttonBuilder =>
        buttonBuilder.AddMarkupContent(38, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>")));
      builder.CloseComponent();
      builder.OpenComponent<AuthorizeView>(40);
      builder.AddAttribute(41, "Policy", "ContactView");
      builder.AddAttribute(42, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => linkBuilder =>
        linkBuilder.AddMarkupContent(43, "<a href=\"/contacts/people\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Contact People</a>")));
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();
      builder.CloseElement();
      builder.CloseElement();

      builder.OpenElement(45, "fieldset");
      // A disabled fieldset disables every nested input, which makes the whole form read-only for
      // view-only users.
      builder.AddAttribute(46, "disabled", userInfo.UserPolicies.ContactViewOnly);
      builder.OpenComponent<SectionHeader>(47);
      builder.AddAttribute(48, "Name", "General Information");
      builder.CloseComponent();

      builder.OpenElement(50, "div");
      builder.AddAttribute(51, "class", "row");

      builder.OpenElement(52, "div");
      builder.AddAttribute(53, "class", "col-sm-6");

      builder.OpenComponent<EditSelect<int>>(54);
      builder.AddAttribute(55, "PropertyInfo", PropertyReflections.GetPersonDtoProperty("CustomerId"));
      builder.AddAttribute(56, "ValidationFor", (Expression<Func<int>>)(() => Dto.CustomerId));
      builder.AddAttribute(57, "Value", Dto.CustomerId);
      builder.AddAttribute(58, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { Dto.CustomerId = value; }));
      builder.AddAttribute(59, "ValueExpression", (Expression<Func<int>>)(() => Dto.CustomerId));
      builder.AddAttribute(60, "ChildContent", (RenderFragment)(optionsBuilder =>
      {
        // Value 0 is the "nothing selected" placeholder, matching the CustomerId > 0 test in
        // OnInitializedAsync.
        optionsBuilder.AddMarkupContent(61, "<option value=\"0\">Select...</option>");
        foreach (var company in PageDto.ContactCompanies)
        {
          optionsBuilder.OpenElement(62, "option");
          optionsBuilder.AddAttribute(63, "selected", Dto.CustomerId == company.Value);
          optionsBuilder.AddAttribute(64, "value", company.Value);
          optionsBuilder.AddContent(65, company.Text);
          optionsBuilder.CloseElement();
        }
      }));
      builder.CloseComponent();

      // Each call opens its own region at the given sequence, so the inner numbers 0 to 6 in
      // AddTextField never collide with the outer numbers here.
      AddTextField<EditText>(builder, 67, "FirstName", () => Dto.FirstName, Dto.FirstName, value => Dto.FirstName = value);
      AddTextField<EditText>(builder, 74, "LastName", () => Dto.LastName, Dto.LastName, value => Dto.LastName = value);
      AddTextField<EditText>(builder, 81, "JobTitle", () => Dto.JobTitle, Dto.JobTitle, value => Dto.JobTitle = value);
      AddTextField<EditText>(builder, 88, "Email", () => Dto.Email, Dto.Email, value => Dto.Email = value);
      AddTextField<EditText>(builder, 95, "Phone", () => Dto.Phone, Dto.Phone, value => Dto.Phone = value);
      AddTextField<EditTextArea>(builder, 102, "Notes", () => Dto.Notes, Dto.Notes, value => Dto.Notes = value, "form-control-sm");

      builder.OpenComponent<EditCheckbox>(110);
      builder.AddAttribute(111, "PropertyInfo", PropertyReflections.GetPersonDtoProperty("IsActive"));
      builder.AddAttribute(112, "Value", Dto.IsActive);
      builder.AddAttribute(113, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { Dto.IsActive = value; }));
      builder.AddAttribute(114, "ValueExpression", (Expression<Func<bool>>)(() => Dto.IsActive));
      builder.CloseComponent();

      builder.CloseElement();

      builder.OpenElement(116, "div");
      builder.AddAttribute(117, "class", "col-sm-6");
      builder.OpenComponent<AuditFields>(118);
      builder.AddAttribute(119, "Dto", Dto.AuditFieldsDto);
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();
      builder.CloseElement();
    }

    /// <summary>
    /// Emits one bound string editor for a PersonDto property. The same expression serves as
    /// ValidationFor and ValueExpression, so validation messages and binding point at the same
    /// member. The class attribute is added only when cssClass is non-null.
    /// </summary>
    private void AddTextField<TComponent>(RenderTreeBuilder builder, int sequence, string propertyName, Expression<Func<string>> field, string value, Action<string> setValue, string cssClass = null)
      where TComponent : IComponent
    {
      // Inside a region, sequence numbers are scoped locally, which is what lets every text field
      // reuse 0 to 6.
      builder.OpenRegion(sequence);
      builder.OpenComponent<TComponent>(0);
      if (cssClass is not null)
      {
        builder.AddAttribute(1, "class", cssClass);
      }
      builder.AddAttribute(2, "PropertyInfo", PropertyReflections.GetPersonDtoProperty(propertyName));
      builder.AddAttribute(3, "ValidationFor", field);
      builder.AddAttribute(4, "Value", value);
      builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
      builder.AddAttribute(6, "ValueExpression", field);
      builder.CloseComponent();
      builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
      // userInfo must be set before the form renders, because BuildForm reads UserPolicies. The
      // busy branch keeps the form from rendering until this method has assigned PageDto.
      var authState = await authenticationStateTask;
      this.userInfo = new(authState.User);

      // Id is passed as is. It is null when the URL has no id segment.
      PageDto = await coreAuthorizedClient.GetContactPersonPage(Id);
      // Leaving PageDto null keeps the page on the busy indicator.
      if (PageDto is null) return;
      DtoOriginal = PageDto.PersonDto;
      if (DtoOriginal is not null)
      {
        // Serializing and deserializing yields a separate instance, so edits to Dto never touch
        // DtoOriginal and dataUpdated can detect them.
        Dto = TextJsonSerializer.DeserializeJson<PersonDto>(TextJsonSerializer.SerializeJson(DtoOriginal));

        // If the saved customer is inactive, it is appended to the options with a suffix so the
        // current selection can still be shown. For example, CustomerId 12 with name N adds an
        // option with text "N (inactive)" and value 12.
        if (Dto is not null && Dto.CustomerId > 0 && !Dto.CustomerIsActive)
        {
          PageDto.ContactCompanies.Add(new() { Text = Dto.CustomerName + " (inactive)", Value = Dto.CustomerId });
        }

        // The EditContext is tied to this exact Dto instance, so it must be recreated whenever Dto
        // is replaced.
        editContext = new(Dto);
      }
    }


    private async Task Save()
    {
      // Save runs only from OnValidSubmit, so validation has already passed here. IsUpdated is
      // sent along with the DTO.
      Dto.IsUpdated = dataUpdated;

      if (Dto.IsUpdated)
      {
        var response = await coreAuthorizedClient.SaveContactPersonPage(Dto);
        // On a null response nothing is replaced: Dto keeps the user's edits, the indicator still
        // shows changes, and no toast appears.
        if (response is not null)
        {
          DtoOriginal = response;
          toastService.ShowSuccess("Save Successful");

          //we need to do this to reset our unsaved changes
          //on unsaved changes component
          //so we clone our object again and create a new editContext for binding 
          //validation messages.
          Dto = TextJsonSerializer.DeserializeJson<PersonDto>(TextJsonSerializer.SerializeJson(DtoOriginal));

          // The old context still points at the replaced object. A new one rebinds validation
          // messages to the fresh clone, which now equals DtoOriginal, so dataUpdated drops back
          // to false.
          editContext = new(Dto);
        }
      }
      else
      {
        // No request is sent when the working copy still equals the original.
        toastService.ShowInfo("No Changes Detected.");
      }
    }


}
