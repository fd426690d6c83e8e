/*
 * Loads a project's setup data, renders it as a form of collapsible cards, and saves it back.
 * OnParametersSetAsync fetches the page DTO and keeps the server copy in DtoOriginal. It also
 * makes an editable deep copy in Dto, works out the allowed statuses and the contract lock, and
 * builds an EditContext over Dto. BuildRenderTree shows a busy indicator until everything is
 * loaded, then renders BuildForm. Unsaved changes are found by comparing Dto with DtoOriginal.
 * Save sends Dto and replaces both copies with the server's reply. The layout's DtoUpdated event
 * and the edit context's field-change event are subscribed while the page lives and removed in
 * Dispose.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.OwnedTypes;
using MELVATIA.Common.Resources;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.ProjectActions;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.ElraNix;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.ZENVIVIO;
using MELVATIA.Web.Client.Common.FormControls;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.BusinessLogic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MELVATIA.Web.Client.Core.Pages;

/// <summary>
/// Two routes reach this page. The second carries a section display name that opens only that
/// section's card body.
/// </summary>
[Authorize]
[Authorize(Policy = "ProjectView")]
[Layout(typeof(Common.Layouts.MainLayoutSideBarNav))]
[Route("/project/{projectId:int}/setup")]
[Route("/project/{projectId:int}/setup/{displaySection}")]
public class ProjectSetup : ComponentBase, IDisposable
{
    /// <summary>
    /// Route value. On every parameter set it is passed to the layout and used to fetch the page;
    /// it also fills new contract and module DTOs in SetProjectStatus.
    /// </summary>
    [Parameter]
    public int projectId { get; set; }
    /// <summary>
    /// Empty or whitespace shows every card body open. Otherwise only the card whose section
    /// display name equals this value exactly is open.
    /// </summary>
    [Parameter]
    public string displaySection { get; set; }

    /// <summary>
    /// Parent Layout Component
    /// </summary>
    [CascadingParameter(Name = "Layout")]
    public Common.Layouts.MainLayoutSideBarNav Layout { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private IModalService modalService { get; set; }
    [Inject]
    private IToastService toastService { get; set; }
    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }
    [Inject]
    private IStringLocalizer<SharedResource> SharedLocalizer { get; set; }

    /// <summary>
    /// Lookup data for the child components plus the saved ProjectSetupDataDto. It stays null until
    /// the fetch returns, and stays null if the fetch returns null.
    /// </summary>
    public ProjectSetupPageDto PageDto { get; set; }
    /// <summary>
    /// Editable deep copy that the form, validators and child components write into.
    /// </summary>
    public ProjectSetupDataDto Dto { get; set; }
    /// <summary>
    /// Baseline the edits are compared against. Child components receive it next to Dto, and
    /// EditContext_OnFieldChanged reads its dates.
    /// </summary>
    public ProjectSetupDataDto DtoOriginal { get; set; }
    /// <summary>
    /// True while a save is in flight. It disables the save button and switches its label to
    /// "Saving...".
    /// </summary>
    private bool IsSaving { get; set; }

    /// <summary>
    /// Rebuilt after every load and successful save, so the field-change handler must be moved to
    /// each new instance.
    /// </summary>
    Microsoft.AspNetCore.Components.Forms.EditContext editContext;

    /// <summary>
    /// The lifted `!` gives null when Dto is null, and `?? false` turns that into false. Otherwise
    /// the result depends on how ProjectSetupDataDto defines Equals, since Dto is a separately
    /// deserialized instance.
    /// </summary>
    bool dataUpdated => !Dto?.Equals(DtoOriginal) ?? false;

    /// <summary>
    /// Options for the status select. BuildStatusOptions renders none while this is null.
    /// </summary>
    private ProjectStatusTypeEnum[] availableStatuses;

    /// <summary>
    /// Disables and greys the contract fieldset. It is recomputed by SetContractDisabled whenever
    /// the status or the loaded data changes.
    /// </summary>
    private bool contractDisabled;

    /// <summary>
    /// Sequence numbers are hand-assigned constants, so each must stay unique and stable. The page
    /// title renders in both branches.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Project Setup")));
        builder.CloseComponent();

        // Layout.Dto comes from the cascading layout and may arrive separately from this page's
        // own fetch. The form waits for all four values, so a null page or null setup data leaves
        // the busy indicator in place.
        if (PageDto == null || Dto == null || DtoOriginal == null || Layout.Dto == null)
        {
            builder.OpenComponent<PageHeader>(3);
            builder.AddAttribute(4, "Name", "Project Setup");
            builder.CloseComponent();
            builder.OpenComponent<BusyIndicator>(5);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(6);
        builder.AddAttribute(7, "EditContext", editContext);
        // Save runs only after both validators accept the model bound to editContext.
        builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, Save));
        // The EditContext argument is ignored; the method group BuildForm is returned as the
        // fragment.
        builder.AddAttribute(9, "ChildContent", (RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)(context => BuildForm));
        builder.CloseComponent();
    }

    /// <summary>
    /// Example: displaySection "Location" opens the card for the section whose display name is
    /// "Location" and collapses the others.
    /// </summary>
    private bool ShowSection(ProjectSectionEnum section)
    {
        return string.IsNullOrWhiteSpace(displaySection) || displaySection == section.GetDisplayName();
    }

    /// <summary>
    /// Takes the layout's project actions and keeps the ones the helper assigns to the given
    /// section.
    /// </summary>
    private List<ProjectActionDto> SectionActions(ProjectSectionEnum section)
    {
        return ProjectActionHelpers.FilterProjectActionsByProjectSection(section, Layout.Dto.ProjectActions);
    }

    /// <summary>
    /// Reads the edited Dto, so the card's completeness marker reflects unsaved edits. The nullable
    /// result is passed unchanged to the card.
    /// </summary>
    private bool? SectionComplete(ProjectSectionEnum section)
    {
        return ProjectActionHelpers.AreRecommendedFieldsComplete(Dto.ProjectSetupDto, Dto.ProjectTeamDto, section);
    }

    /// <summary>
    /// The outer fieldset disables every native input inside it when the layout is read-only. A
    /// sticky row holds the header, the status select, the validators and the save area. The cards
    /// follow in a fixed order.
    /// </summary>
    private void BuildForm(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "fieldset");
        builder.AddAttribute(11, "disabled", Layout.IsReadonly);

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row sticky-top sticky-md-undernavbar project-sticky");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-5");
        builder.OpenComponent<PageHeader>(16);
        builder.AddAttribute(17, "Name", "Project Setup");
        builder.AddAttribute(18, "ProjectActions", SectionActions(ProjectSectionEnum.ProjectSetup));
        builder.CloseComponent();
        builder.OpenElement(19, "fieldset");
        // Uses the layout's saved status, not the edited one, so the select locks only once a
        // locking status has been saved.
        builder.AddAttribute(20, "disabled", Statuses.LockProjectSetupStatuses.Contains(Layout.Dto.ProjectStatusTypeId));
        builder.OpenComponent<EditSelect<ProjectStatusTypeEnum>>(21);
        builder.AddAttribute(22, "Property", PropertyReflections.GetProjectSetupDtoProperty("ProjectStatusTypeId"));
        builder.AddAttribute(23, "For", (Expression<Func<ProjectStatusTypeEnum>>)(() => Dto.ProjectSetupDto.ProjectStatusTypeId));
        builder.AddAttribute(24, "Label", "");
        builder.AddAttribute(25, "Value", Dto.ProjectSetupDto.ProjectStatusTypeId);
        // Value plus ValueChanged, rather than a plain two-way binding, routes each pick through
        // SetProjectStatus so its contract and module side effects run.
        builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<ProjectStatusTypeEnum>(this, SetProjectStatus));
        builder.AddAttribute(27, "ValueExpression", (Expression<Func<ProjectStatusTypeEnum>>)(() => Dto.ProjectSetupDto.ProjectStatusTypeId));
        builder.AddAttribute(28, "ChildContent", (RenderFragment)BuildStatusOptions);
        builder.CloseComponent();
        builder.CloseElement();
        // Both DataAnnotations and FluentValidation validate the EditContext's model, and the
        // summary lists messages from both.
        builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(29);
        builder.CloseComponent();
        builder.OpenComponent<FluentValidationValidator>(30);
        builder.CloseComponent();
        builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(31);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "col-7");
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "row g-2");
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "col col-sm-auto align-content-center");
        builder.OpenComponent<Common.UnsavedChangesNotification.UnsavedChangesNotifcation>(38);
        // Evaluated at render time. EditContext_OnFieldChanged calls StateHasChanged after each
        // field edit so this stays current.
        builder.AddAttribute(39, "Value", dataUpdated);
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "col col-sm text-end");
        // Read-only users get no submit button; the outer fieldset already disables the inputs.
        if (!Layout.IsReadonly)
        {
            builder.OpenElement(42, "button");
            builder.AddAttribute(43, "type", "submit");
            builder.AddAttribute(44, "class", "btn btn-primary");
            builder.AddAttribute(45, "disabled", IsSaving);
            builder.AddAttribute(46, "accesskey", "S");
            builder.AddMarkupContent(47, "<i class=\"fa-fw fa-solid fa-save\"></i> ");
            builder.AddContent(48, IsSaving ? "Saving..." : "Save");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<Card>(49);
        builder.AddAttribute(50, "Title", "Project Information");
        builder.AddAttribute(51, "AllowToggle", true);
        builder.AddAttribute(52, "ShowCardBody", ShowSection(ProjectSectionEnum.ProjectInformation));
        builder.AddAttribute(53, "ProjectActions", SectionActions(ProjectSectionEnum.ProjectInformation));
        builder.AddAttribute(54, "ProjectId", Layout.Dto.ProjectId);
        builder.AddAttribute(55, "RecommendedFieldsComplete", SectionComplete(ProjectSectionEnum.ProjectInformation));
        builder.AddAttribute(56, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Shared.Project.ProjectInformation>(57);
            content.AddAttribute(58, "Dto", Dto);
            content.AddAttribute(59, "DtoOriginal", DtoOriginal);
            content.AddAttribute(60, "PageDto", PageDto);
            content.AddAttribute(61, "IsReadonly", Layout.IsReadonly);
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Card>(62);
        builder.AddAttribute(63, "Title", "Type Of Work");
        builder.AddAttribute(64, "AllowToggle", true);
        builder.AddAttribute(65, "ShowCardBody", ShowSection(ProjectSectionEnum.TypeOfWork));
        builder.AddAttribute(66, "ProjectId", Layout.Dto.ProjectId);
        builder.AddAttribute(67, "RecommendedFieldsComplete", SectionComplete(ProjectSectionEnum.TypeOfWork));
        builder.AddAttribute(68, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Shared.Project.ProjectTypeOfWork>(69);
            content.AddAttribute(70, "Dto", Dto);
            content.AddAttribute(71, "DtoOriginal", DtoOriginal);
            content.AddAttribute(72, "PageDto", PageDto);
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Card>(73);
        builder.AddAttribute(74, "Title", "Location");
        builder.AddAttribute(75, "AllowToggle", true);
        builder.AddAttribute(76, "ShowCardBody", ShowSection(ProjectSectionEnum.Location));
        builder.AddAttribute(77, "ProjectId", Layout.Dto.ProjectId);
        builder.AddAttribute(78, "RecommendedFieldsComplete", SectionComplete(ProjectSectionEnum.Location));
        builder.AddAttribute(79, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Shared.Project.ProjectLocation>(80);
            content.AddAttribute(81, "Dto", Dto);
            content.AddAttribute(82, "DtoOriginal", DtoOriginal);
            content.AddAttribute(83, "PageDto", PageDto);
            // Creating the callback with this as receiver makes the page re-render after the child
            // invokes it.
            content.AddAttribute(84, "LatLng_OnUpdated", EventCallback.Factory.Create(this, LatLng_OnUpdated));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<Card>(85);
        builder.AddAttribute(86, "Title", "Project Team");
        builder.AddAttribute(87, "AllowToggle", true);
        builder.AddAttribute(88, "ShowCardBody", ShowSection(ProjectSectionEnum.ProjectTeam));
        builder.AddAttribute(89, "ProjectId", Layout.Dto.ProjectId);
        builder.AddAttribute(90, "ProjectActions", SectionActions(ProjectSectionEnum.ProjectTeam));
        builder.AddAttribute(91, "RecommendedFieldsComplete", SectionComplete(ProjectSectionEnum.ProjectTeam));
        builder.AddAttribute(92, "ChildContent", (RenderFragment)(content =>
        {
            // The team editor gets the team sub-DTOs and the edited status, so status-dependent
            // behaviour follows unsaved status picks.
            content.OpenComponent<Common.Shared.ProjectTeam>(93);
            content.AddAttribute(94, "Dto", Dto.ProjectTeamDto);
            content.AddAttribute(95, "DtoOriginal", DtoOriginal.ProjectTeamDto);
            content.AddAttribute(96, "TeamUsers", PageDto.TeamUsers);
            content.AddAttribute(97, "IsReadonly", Layout.IsReadonly);
            content.AddAttribute(98, "ProjectStatusTypeId", Dto.ProjectSetupDto.ProjectStatusTypeId);
            content.CloseComponent();
        }));
        builder.CloseComponent();

        // The fieldset is emitted even without a contract card, so it always occupies the same
        // place in the tree.
        builder.OpenElement(99, "fieldset");
        builder.AddAttribute(100, "disabled", contractDisabled);
        builder.AddAttribute(101, "class", contractDisabled ? "text-muted" : "");
        // A contract exists only once loaded from the server or created by SetProjectStatus on
        // entering a backlog status.
        if (Dto.ProjectSetupDto.ContractDto != null)
        {
            builder.OpenComponent<Card>(102);
            builder.AddAttribute(103, "Title", "Contract Information");
            // A disabled contract card cannot be expanded or collapsed.
            builder.AddAttribute(104, "AllowToggle", !contractDisabled);
            builder.AddAttribute(105, "ShowCardBody", ShowSection(ProjectSectionEnum.ContractInformation));
            builder.AddAttribute(106, "ProjectActions", SectionActions(ProjectSectionEnum.ContractInformation));
            builder.AddAttribute(107, "ProjectId", Layout.Dto.ProjectId);
            builder.AddAttribute(108, "RecommendedFieldsComplete", SectionComplete(ProjectSectionEnum.ContractInformation));
            builder.AddAttribute(109, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Common.Shared.ContractInformation>(110);
                content.AddAttribute(111, "Dto", Dto.ProjectSetupDto.ContractDto);
                content.AddAttribute(112, "DtoOriginal", DtoOriginal.ProjectSetupDto.ContractDto);
                content.AddAttribute(113, "ContractTypes", PageDto.ContractTypes);
                content.AddAttribute(114, "ProjectStatusTypeId", Dto.ProjectSetupDto.ProjectStatusTypeId);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenComponent<Card>(115);
        builder.AddAttribute(116, "Title", "Graphing Configuration");
        builder.AddAttribute(117, "AllowToggle", true);
        builder.AddAttribute(118, "ShowCardBody", ShowSection(ProjectSectionEnum.GraphingConfiguration));
        builder.AddAttribute(119, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<EditChartSettings>(120);
            content.AddAttribute(121, "Dto", Dto.ProjectSetupDto.ChartSettings);
            content.AddAttribute(122, "IsProject", true);
            content.CloseComponent();
        }));
        builder.CloseComponent();

        // The card appears when the module is active and either the saved status is Awarded or
        // Contracted, or an existing SELLEMEX record has a project id. A null SELLEMEX DTO makes
        // the lifted comparison false.
        if (Layout.UserInfo.CompanySettingsData.Modules[ModulesEnum.SELLEMEX].IsActive)
        {
            if (Layout.Dto.ProjectStatusTypeId == ProjectStatusTypeEnum.Awarded || Layout.Dto.ProjectStatusTypeId == ProjectStatusTypeEnum.Contracted || Dto.SELLEMEXProjectDto?.ProjectId > 0)
            {
                builder.OpenComponent<Card>(123);
                builder.AddAttribute(124, "Title", SharedLocalizer["SELLEMEX"].Value);
                builder.AddAttribute(125, "AllowToggle", true);
                builder.AddAttribute(126, "ShowCardBody", ShowSection(ProjectSectionEnum.SELLEMEX));
                builder.AddAttribute(127, "ProjectId", Layout.Dto.ProjectId);
                builder.AddAttribute(128, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<Common.Shared.ProjectSetupSELLEMEX>(129);
                    content.AddAttribute(130, "Dto", Dto.SELLEMEXProjectDto);
                    content.AddAttribute(131, "DtoOriginal", DtoOriginal.SELLEMEXProjectDto);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        // Shown only for a saved Contracted status or an existing ZENVIVIO record. It is also
        // wrapped in the ZENVIVIOView policy.
        if (Layout.UserInfo.CompanySettingsData.Modules[ModulesEnum.ZENVIVIO].IsActive)
        {
            if (Layout.Dto.ProjectStatusTypeId == ProjectStatusTypeEnum.Contracted || Dto.ZENVIVIOProjectDto?.ProjectId > 0)
            {
                builder.OpenComponent<AuthorizeView>(132);
                builder.AddAttribute(133, "Policy", "ZENVIVIOView");
                builder.AddAttribute(134, "ChildContent", (RenderFragment<AuthenticationState>)(zenvivioContext => zenvivioBuilder =>
                {
                    zenvivioBuilder.OpenElement(135, "fieldset");
                    // Users who may view but not add, edit or delete ZENVIVIO data see the card
                    // with its inputs disabled.
                    zenvivioBuilder.AddAttribute(136, "disabled", !Layout.UserInfo.UserPolicies.ZENVIVIOAddEditDelete);
                    zenvivioBuilder.OpenComponent<Card>(137);
                    zenvivioBuilder.AddAttribute(138, "Title", SharedLocalizer["ZENVIVIO"].Value);
                    zenvivioBuilder.AddAttribute(139, "AllowToggle", true);
                    zenvivioBuilder.AddAttribute(140, "ShowCardBody", ShowSection(ProjectSectionEnum.ZENVIVIO));
                    zenvivioBuilder.AddAttribute(141, "ProjectId", Layout.Dto.ProjectId);
                    zenvivioBuilder.AddAttribute(142, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<Common.Shared.ProjectSetupZENVIVIO>(143);
                        content.AddAttribute(144, "Dto", Dto.ZENVIVIOProjectDto);
                        content.AddAttribute(145, "DtoOriginal", DtoOriginal.ZENVIVIOProjectDto);
                        content.AddAttribute(146, "ProjectLists", PageDto.ZENVIVIOProjectLists);
                        content.CloseComponent();
                    }));
                    zenvivioBuilder.CloseComponent();
                    zenvivioBuilder.CloseElement();
                }));
                builder.CloseComponent();
            }
        }

        // Delete needs a writable project and the ProjectDelete policy. The button type "button"
        // keeps it from submitting the form.
        if (!Layout.IsReadonly)
        {
            builder.OpenComponent<AuthorizeView>(147);
            builder.AddAttribute(148, "Policy", "ProjectDelete");
            builder.AddAttribute(149, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => deleteBuilder =>
            {
                deleteBuilder.OpenElement(150, "div");
                deleteBuilder.AddAttribute(151, "class", "mb-1 text-end");
                deleteBuilder.OpenElement(152, "button");
                deleteBuilder.AddAttribute(153, "type", "button");
                deleteBuilder.AddAttribute(154, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteProject));
                deleteBuilder.AddAttribute(155, "class", "btn btn-danger");
                deleteBuilder.AddMarkupContent(156, "<i class=\"fa fa-trash\"></i> Delete Project");
                deleteBuilder.CloseElement();
                deleteBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Reusing sequence numbers inside the loop is allowed because each iteration emits the same
    /// structure. The option for the current edited status is marked selected.
    /// </summary>
    private void BuildStatusOptions(RenderTreeBuilder builder)
    {
        if (availableStatuses == null)
            return;

        foreach (var status in availableStatuses)
        {
            builder.OpenElement(157, "option");
            builder.AddAttribute(158, "selected", Dto.ProjectSetupDto.ProjectStatusTypeId == status);
            builder.AddAttribute(159, "value", status);
            builder.AddContent(160, status.GetDisplayName());
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Has no body of its own; its only effect is the re-render that the EventCallback triggers on
    /// this page.
    /// </summary>
    private Task LatLng_OnUpdated()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Ensures the layout handler is attached once. Later parameter changes on the same instance,
    /// such as a new section, would otherwise add duplicate handlers.
    /// </summary>
    private bool firstLoad = true;
    /// <summary>
    /// Runs on every parameter change and reloads from the server, so any unsaved edits in Dto are
    /// discarded.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        Layout.SetProjectId(projectId);

        if (firstLoad)
        {
            Layout.DtoUpdated += DtoUpdated;
            firstLoad = false;
        }

        PageDto = await coreAuthorizedClient.GetProjectSetupPage(projectId);

        if (PageDto == null)
            return;

        DtoOriginal = PageDto.ProjectSetupDataDto;

        if (DtoOriginal != null)
        {
            // A JSON round trip makes a deep copy, so edits to Dto never reach the nested objects
            // of DtoOriginal.
            Dto = TextJsonSerializer.DeserializeJson<ProjectSetupDataDto>(TextJsonSerializer.SerializeJson(DtoOriginal));
            availableStatuses = Statuses.GetAvailableStatuses(Dto.ProjectSetupDto.ProjectStatusTypeId, Dto.ProjectSetupDto.PreviousProjectStatusTypeId);
            // Without the SELLEMEX module, a Requested project cannot move directly to Awarded. If
            // the status helper offered Requested, Awarded and Lost, only Requested and Lost
            // remain.
            if (Dto.ProjectSetupDto.ProjectStatusTypeId == ProjectStatusTypeEnum.Requested && !Layout.UserInfo.CompanySettingsData.Modules[ModulesEnum.SELLEMEX].IsActive)
            {
                availableStatuses = availableStatuses.Where(w => w != ProjectStatusTypeEnum.Awarded).ToArray();
            }
            SetContractDisabled();
            editContext = new Microsoft.AspNetCore.Components.Forms.EditContext(Dto);
            editContext.OnFieldChanged += EditContext_OnFieldChanged;
            // Auto-shifting the end date starts enabled only for pipeline or Requested statuses
            // with both expected dates set. It assumes ElraNixProjectDto is present.
            Dto.AutomaticMoveExpectedEndDate = Statuses.PipelineStatusesPlusRequested.Contains(Dto.ProjectSetupDto.ProjectStatusTypeId) && Dto.ElraNixProjectDto.ExpectedStartDate.HasValue && Dto.ElraNixProjectDto.ExpectedEndDate.HasValue;
        }
    }

    /// <summary>
    /// Disabled when the status is outside the backlog set, or when there is no contract. A backlog
    /// status with a contract is the only enabled case.
    /// </summary>
    private void SetContractDisabled()
    {
        contractDisabled = !Statuses.BacklogStatuses.Contains(Dto.ProjectSetupDto.ProjectStatusTypeId) || Dto.ProjectSetupDto.ContractDto == null;
    }

    /// <summary>
    /// Layout data such as actions, status and read-only state feed the render, so the page redraws
    /// when the layout reports a change.
    /// </summary>
    private void DtoUpdated()
    {
        StateHasChanged();
    }

    /// <summary>
    /// Entering a backlog status creates an empty contract for this project if none exists. It also
    /// gives an existing SELLEMEX record with id 0 this project's id; a null record is skipped
    /// because the lifted comparison is false. Leaving the backlog later keeps the created
    /// contract, but SetContractDisabled then disables it.
    /// </summary>
    private void SetProjectStatus(ProjectStatusTypeEnum value)
    {
        Dto.ProjectSetupDto.ProjectStatusTypeId = value;
        if (Statuses.BacklogStatuses.Contains(Dto.ProjectSetupDto.ProjectStatusTypeId))
        {
            if (Dto.ProjectSetupDto.ContractDto == null)
            {
                Dto.ProjectSetupDto.ContractDto = new ContractDto() { ProjectId = projectId };
            }
            if (Dto.SELLEMEXProjectDto?.ProjectId == 0)
            {
                Dto.SELLEMEXProjectDto.ProjectId = projectId;
            }
        }

        SetContractDisabled();
    }

    /// <summary>
    /// Matches only on field name, so any bound model's field called ExpectedStartDate triggers the
    /// shift. The shift is measured from the original dates, so repeated edits never accumulate.
    /// Example: original start 1 Mar, end 31 Mar, new start 11 Mar gives a 10-day difference and an
    /// end of 10 Apr. Clearing the start leaves the end unchanged.
    /// </summary>
    private void EditContext_OnFieldChanged(object sender, Microsoft.AspNetCore.Components.Forms.FieldChangedEventArgs e)
    {
        if (Dto != null && DtoOriginal != null)
        {
            if (e.FieldIdentifier.FieldName == "ExpectedStartDate")
            {
                if (Dto.AutomaticMoveExpectedEndDate)
                {
                    if (Dto.ElraNixProjectDto.ExpectedStartDate.HasValue && DtoOriginal.ElraNixProjectDto.ExpectedStartDate.HasValue && DtoOriginal.ElraNixProjectDto.ExpectedEndDate.HasValue)
                    {
                        // TimeSpan.Days keeps whole days only, so a partial-day difference is
                        // dropped.
                        var diff = (Dto.ElraNixProjectDto.ExpectedStartDate.Value - DtoOriginal.ElraNixProjectDto.ExpectedStartDate.Value).Days;
                        Dto.ElraNixProjectDto.ExpectedEndDate = DtoOriginal.ElraNixProjectDto.ExpectedEndDate.Value.AddDays(diff);
                    }
                }
            }
        }

        // Runs for every field change so the unsaved-changes notification and completeness markers
        // refresh.
        StateHasChanged();
    }

    /// <summary>
    /// Called from the form's valid submit. With no differences it only shows an info toast and
    /// sends nothing.
    /// </summary>
    private async Task Save()
    {
        if (dataUpdated)
        {
            IsSaving = true;
            // Moving from a saved Awarded status to Contracted needs a contract review. Cancelling
            // aborts the save and clears the saving flag.
            if (DtoOriginal.ProjectSetupDto.ProjectStatusTypeId == ProjectStatusTypeEnum.Awarded && Dto.ProjectSetupDto.ProjectStatusTypeId == ProjectStatusTypeEnum.Contracted)
            {
                ModalParameters parameters = new ModalParameters();
                parameters.Add("ProjectId", projectId);
                IModalReference reference = modalService.Show<ContractReviewDialog>("Review the contract and confirm financial data is accurate.", parameters, new ModalOptions() { UseCustomLayout = true });

                ModalResult modalResult = await reference.Result;
                if (modalResult.Cancelled)
                {
                    IsSaving = false;
                    return;
                }

                // The dialog's returned data replaces the ZENVIVIO DTO. Data of any other type
                // becomes null through the as cast.
                Dto.ZENVIVIOProjectDto = modalResult.Data as MELVATIA.Infrastructure.Dtos.ZENVIVIO.ProjectDto;
            }

            // Captured before the save because Dto is replaced by a fresh copy that needs this
            // choice carried over.
            var oldAutomaticMoveExpectedEndDate = Dto.AutomaticMoveExpectedEndDate;
            // A null reply counts as failure. Dto is then kept as edited so the user can retry.
            var updatedDto = await coreAuthorizedClient.SaveProjectSetupPage(Dto);

            if (updatedDto != null)
            {
                // The layout's header reloads so status and actions shown elsewhere match the
                // saved data.
                Layout.LoadProjectHeader();
                DtoOriginal = updatedDto;
                toastService.ShowSuccess("Save Successful");
                //Important to use the returned DTO to ensure user security settings were applied
                Dto = TextJsonSerializer.DeserializeJson<ProjectSetupDataDto>(TextJsonSerializer.SerializeJson(DtoOriginal));
                availableStatuses = Statuses.GetAvailableStatuses(Dto.ProjectSetupDto.ProjectStatusTypeId, Dto.ProjectSetupDto.PreviousProjectStatusTypeId);
                if (Dto.ProjectSetupDto.ProjectStatusTypeId == ProjectStatusTypeEnum.Requested && !Layout.UserInfo.CompanySettingsData.Modules[ModulesEnum.SELLEMEX].IsActive)
                {
                    availableStatuses = availableStatuses.Where(w => w != ProjectStatusTypeEnum.Awarded).ToArray();
                }
                SetContractDisabled();
                // The old context is unsubscribed before being replaced so it stops calling back
                // into this page.
                if (editContext != null)
                    editContext.OnFieldChanged -= EditContext_OnFieldChanged;
                editContext = new Microsoft.AspNetCore.Components.Forms.EditContext(Dto);
                editContext.OnFieldChanged += EditContext_OnFieldChanged;
                // Auto-shift stays on only if it was on before the save and the returned status
                // and dates still qualify.
                Dto.AutomaticMoveExpectedEndDate = oldAutomaticMoveExpectedEndDate && Statuses.PipelineStatusesPlusRequested.Contains(Dto.ProjectSetupDto.ProjectStatusTypeId) && Dto.ElraNixProjectDto.ExpectedStartDate.HasValue && Dto.ElraNixProjectDto.ExpectedEndDate.HasValue;
            }
            else
            {
                toastService.ShowError("There was an error saving your project.  Please try again");
            }

            // Cleared on both success and failure so the button is usable again.
            IsSaving = false;
        }
        else
        {
            toastService.ShowInfo("No Changes Detected.");
        }
    }

    /// <summary>
    /// Asks for confirmation naming the edited project name, then deletes by the project's id.
    /// </summary>
    private async Task DeleteProject()
    {
        ModalParameters parameters = new ModalParameters();
        parameters.Add(nameof(ConfirmDialog.MainText), $"Are you sure you want to delete project:  {Dto.ProjectSetupDto.Name}.");

        IModalReference reference = modalService.Show<ConfirmDialog>("Delete Project", parameters, new ModalOptions() { UseCustomLayout = true });
        ModalResult modalResult = await reference.Result;

        if (modalResult.Cancelled)
        {
            return;
        }

        int? numRowsAffected = await coreAuthorizedClient.DeleteProject(Dto.ProjectSetupDto.Id);
        // A null or zero row count leaves the user on the page with no message.
        if (numRowsAffected > 0)
        {
            // An empty relative URI resolves to the app's base address, navigated without a full
            // reload.
            NavManager.NavigateTo("", false);
        }
    }

    /// <summary>
    /// Unsubscribing stops the layout and the edit context from calling StateHasChanged on a
    /// disposed component.
    /// </summary>
    void IDisposable.Dispose()
    {
        Layout.DtoUpdated -= DtoUpdated;
        if (editContext != null)
            editContext.OnFieldChanged -= EditContext_OnFieldChanged;

    }
}
