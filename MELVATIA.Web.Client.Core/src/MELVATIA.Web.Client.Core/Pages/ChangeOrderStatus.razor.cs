/*
 * Loads one change order status lookup record through the authorized client, lets the user edit a
 * separate copy of it, and saves that copy back. OnInitializedAsync fetches a page DTO that holds
 * the record and the list of status types. It keeps the record as dtoOriginal and builds dto by a
 * SerializeJson/DeserializeJson round trip; dto becomes the model of the EditContext.
 * BuildRenderTree shows a busy indicator until the page DTO arrives, then an EditForm whose fields
 * write straight into dto. Save sends dto only when it no longer equals dtoOriginal, then rebuilds
 * both copies and the EditContext from the server response.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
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
using System.Linq.Expressions;
using System.Text.Json;

namespace MELVATIA.Web.Client.Core.Pages
{
    /// <summary>
    /// The second route binds its id segment to ChangeLogStatusTypeLookupId, since route parameter
    /// names match case-insensitively; the first route leaves it null, and that null is passed to
    /// GetChangeOrderStatusPage.
    /// </summary>
    [Authorize]
    [Authorize(Policy = "ChangeLogStatusTypeView")]
    [Route("/changeorderstatus")]
    [Route("/changeorderstatus/{changelogstatustypelookupId:int}")]
    public class ChangeOrderStatus : ComponentBase
    {
        [CascadingParameter] private BlazoredModalInstance BlazoredModal { get; set; }

        #region Injected Services

        [Inject] private IToastService toastService { get; set; }
        [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }

        #endregion Injected Services

        #region Parameters

        [Parameter] public int? ChangeLogStatusTypeLookupId { get; set; }

        #endregion Parameters

        #region Members

        /// <summary>
        /// Recreated every time dto is replaced, so the form and validators always track the object
        /// currently being edited.
        /// </summary>
        private EditContext editContext;
        private ChangeOrderStatusPageDto pageDto { get; set; }

        #endregion Private Members

        #region Properties

        /// <summary>
        /// Last state received from the server; it is the baseline that dataUpdated compares
        /// against.
        /// </summary>
        private ChangeLogStatusTypeLookupDto dtoOriginal;
        private ChangeLogStatusTypeLookupDto dto;
        /// <summary>
        /// False while dto is null. It is re-evaluated on every render to drive the unsaved-changes
        /// indicator, and Save reads it to decide whether to call the server.
        /// </summary>
        private bool dataUpdated => dto != null && !dto.Equals(dtoOriginal);
        public List<ChangeLogStatusTypeLookupDto> DefaultChangeLogStatusTypesDto { get; set; }

        #endregion Properties

        #region Initialization

        protected override async Task OnInitializedAsync()
        {
            // A null result leaves pageDto null, so every render keeps showing the busy indicator
            // and no form is built.
            pageDto = await coreAuthorizedClient.GetChangeOrderStatusPage(ChangeLogStatusTypeLookupId);
            if (pageDto == null) { return; }

            dtoOriginal = pageDto.Dto;
            if (pageDto != null)
            {
                // dto must be a separate object from dtoOriginal; if both referenced the same
                // instance, edits would change the baseline and dataUpdated could not detect them.
                dto = dtoOriginal.SerializeJson().DeserializeJson<ChangeLogStatusTypeLookupDto>();
                editContext = new EditContext(dto);
            }
        }
        #endregion Initialization

        #region Rendering

        /// <summary>
        /// The sequence numbers are fixed literals so the renderer can match frames between
        /// renders; reusing or reordering them would break diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Change Order Status")));
            builder.CloseComponent();

            if (pageDto == null)
            {
                builder.OpenComponent<PageHeader>(3);
                builder.AddAttribute(4, "Name", "Change Order Status");
                builder.CloseComponent();
                builder.AddMarkupContent(5, "\n    ");
                builder.OpenComponent<BusyIndicator>(6);
                builder.CloseComponent();
                return;
            }

            // Reached only after data has loaded, so editContext and dto are set by this point.
            builder.OpenComponent<EditForm>(7);
            builder.AddAttribute(8, "EditContext", editContext);
            // OnValidSubmit runs Save only after both validators in RenderForm accept the model.
            builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
            // The EditContext passed to the fragment is ignored; RenderForm reads this component's
            // fields directly.
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => RenderForm(formBuilder)));
            builder.CloseComponent();
        }

        private void RenderForm(RenderTreeBuilder builder)
        {
            // DataAnnotations and FluentValidation rules both report to the same EditContext, and
            // ValidationSummary lists messages from both.
            builder.OpenComponent<DataAnnotationsValidator>(11);
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\n        ");
            builder.OpenComponent<FluentValidationValidator>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n        ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row mb-2 position-sticky");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-sm-5");
            builder.OpenComponent<PageHeader>(19);
            builder.AddAttribute(20, "Name", "Change Order Status");
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\n                ");
            builder.OpenComponent<ValidationSummary>(22);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(23, "\n            ");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-sm-7");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row g-2");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col col-sm-auto align-content-center");
            builder.OpenComponent<UnsavedChangesNotifcation>(30);
            builder.AddAttribute(31, "Value", dataUpdated);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(32, "\n                    ");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col col-sm text-sm-end");
            // The Save submit button appears only for users who meet the ChangeLogStatusTypeAdd
            // policy; other users still see the Back link but cannot submit.
            builder.OpenComponent<AuthorizeView>(35);
            builder.AddAttribute(36, "Policy", "ChangeLogStatusTypeAdd");
            builder.AddAttribute(37, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => buttonBuilder =>
                buttonBuilder.AddMarkupContent(38, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>")));
            builder.CloseComponent();
            builder.AddMarkupContent(39, "\n                        ");
            builder.AddMarkupContent(40, "<a href=\"/changeorderstatuses\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Change Order Statuses</a>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(41, "\n        ");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "row");

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "col-sm-6");
            // For a default-approved status the notice is shown and, through the fieldset disabled
            // attributes below, both the name and the mapping fields are locked.
            if (dto.IsDefaultApproved)
            {
                builder.OpenComponent<FlagText>(46);
                builder.AddAttribute(47, "ChildContent", (RenderFragment)(noticeBuilder =>
                    noticeBuilder.AddContent(48, "Notice: This status is reserved by the system and is assigned to all change log line items included in the contract when a project is moved from the Awarded to Active status.")));
                builder.CloseComponent();
            }

            builder.OpenElement(49, "fieldset");
            builder.AddAttribute(50, "disabled", dto.IsDefaultApproved);
            builder.OpenComponent<EditText>(51);
            builder.AddAttribute(52, "PropertyInfo", PropertyReflections.GetChangeLogStatusTypeDtoProperty("Name"));
            builder.AddAttribute(53, "ValidationFor", (Expression<Func<string>>)(() => dto.Name));
            builder.AddAttribute(54, "Value", dto.Name);
            builder.AddAttribute(55, "ValueChanged", EventCallback.Factory.Create<string>(this, value => dto.Name = value));
            builder.AddAttribute(56, "ValueExpression", (Expression<Func<string>>)(() => dto.Name));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(57, "\n            ");

            builder.OpenElement(58, "fieldset");
            // The mapping select and the active checkbox share this fieldset, so both are locked
            // when the status is in use or default-approved.
            builder.AddAttribute(59, "disabled", dto.IsInUse || dto.IsDefaultApproved);
            if (dto.IsInUse)
            {
                builder.AddMarkupContent(60, "<p>You cannot inactivate or edit the status mapping because this status is already assigned to a change order.</p>");
            }

            builder.OpenComponent<EditSelect<ChangeLogStatusTypeEnum>>(61);
            builder.AddAttribute(62, "PropertyInfo", PropertyReflections.GetChangeLogStatusTypeDtoProperty("ChangeLogStatusTypeId"));
            builder.AddAttribute(63, "ValidationFor", (Expression<Func<ChangeLogStatusTypeEnum>>)(() => dto.ChangeLogStatusTypeId));
            builder.AddAttribute(64, "Value", dto.ChangeLogStatusTypeId);
            builder.AddAttribute(65, "ValueChanged", EventCallback.Factory.Create<ChangeLogStatusTypeEnum>(this, value => dto.ChangeLogStatusTypeId = value));
            builder.AddAttribute(66, "ValueExpression", (Expression<Func<ChangeLogStatusTypeEnum>>)(() => dto.ChangeLogStatusTypeId));
            builder.AddAttribute(67, "ChildContent", (RenderFragment)(optionsBuilder =>
            {
                // The placeholder has value 0, so a dto whose ChangeLogStatusTypeId is the zero
                // enum value displays as Select....
                optionsBuilder.AddMarkupContent(68, "<option value=\"0\">Select...</option>");
                // Each option's value is the status type id, and it is marked selected when it
                // matches dto's current mapping; for example, if dto holds the same type id as the
                // second list entry, only that option is selected.
                foreach (var statusType in pageDto.List)
                {
                    optionsBuilder.OpenElement(69, "option");
                    optionsBuilder.AddAttribute(70, "selected", dto.ChangeLogStatusTypeId == statusType.ChangeLogStatusTypeId);
                    optionsBuilder.AddAttribute(71, "value", statusType.ChangeLogStatusTypeId);
                    optionsBuilder.AddContent(72, statusType.Name);
                    optionsBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(73, "\n              ");

            builder.OpenComponent<EditCheckbox>(74);
            builder.AddAttribute(75, "PropertyInfo", PropertyReflections.GetChangeLogStatusTypeDtoProperty("IsActive"));
            builder.AddAttribute(76, "Value", dto.IsActive);
            builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dto.IsActive = value));
            builder.AddAttribute(78, "ValueExpression", (Expression<Func<bool>>)(() => dto.IsActive));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(79, "\n            ");

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "col-sm-6");
            builder.OpenComponent<AuditFields>(82);
            // AuditFields receives the audit data from the editable copy, which Save refreshes
            // from the server response.
            builder.AddAttribute(83, "Dto", dto.AuditFieldsDto);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion Rendering

        #region Updating Data

        private async Task Save()
        {
            // The flag is written onto the outgoing DTO so the server call receives it along with
            // the edited values.
            dto.IsUpdated = dataUpdated;

            if (dto.IsUpdated)
            {
                var response = await coreAuthorizedClient.SaveChangeLogStatusType(dto);

                // On a null response dto keeps the user's edits, no toast is shown, and the
                // unsaved-changes indicator stays on.
                if (response != null)
                {
                    dtoOriginal = response;
                    toastService.ShowSuccess("Save Successful");

                    // Rebuilding dto from the saved record makes dataUpdated false again, and a
                    // new EditContext is needed because the old one still tracks the previous dto
                    // instance.
                    dto = dtoOriginal.SerializeJson().DeserializeJson<ChangeLogStatusTypeLookupDto>();
                    editContext = new EditContext(dto);
                }
            }
            else
                toastService.ShowInfo("No Changes Detected.");
        }
        #endregion Updating Data
    }
}
