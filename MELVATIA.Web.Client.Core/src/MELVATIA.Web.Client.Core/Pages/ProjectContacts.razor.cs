/*
 * Renders a project's contact cards plus a form for adding a new card. Whenever parameters are
 * set, it passes the project id to the layout, loads the page DTO and resets the add form's draft.
 * Until that DTO is loaded, only a header and a busy indicator are shown. A successful add appends
 * the saved card to the in-memory list. The layout's DtoUpdated event triggers a re-render: it is
 * subscribed in OnInitialized and removed in Dispose.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Blazored.Toast;
using Blazored.Toast.Services;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Core.Shared;
using MELVATIA.Web.Client.Core.Shared.Project;
using MELVATIA.Web.Client.Common.Layouts;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Modal;
using Blazored.Modal.Services;

namespace MELVATIA.Web.Client.Core.Pages {

    [Layout(typeof(MainLayoutSideBarNav))]
    [Route("/project/{projectId:int}/contacts")]
    [Authorize]
    [Authorize(Policy = "ProjectView")]

    public class ProjectContacts : ComponentBase, IDisposable {
        [Parameter]
        public int projectId { get; set; }
        [CascadingParameter(Name = "Layout")]
        public MainLayoutSideBarNav Layout { get; set; }
        [Inject]
        private IToastService toastService { get; set; }
        [Inject]
        private CoreAuthorizedClient coreAuthorizedClient { get; set; }
        [Inject]
        private IModalService modalService { get; set; }

        public ProjectContactsPageDto PageDto { get; set; }
        public ContactCardDto NewContactCard { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            // PageDto is null both before loading finishes and when the client returns null, so a
            // failed load leaves the busy indicator showing.
            if (PageDto == null) {
                builder.OpenComponent<PageHeader>(0);
                builder.AddAttribute(1, "Name", "Contacts");
                builder.CloseComponent();
                builder.AddMarkupContent(2, "\n  ");
                builder.OpenComponent<BusyIndicator>(3);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row sticky-top sticky-md-undernavbar project-sticky");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-5");
            builder.OpenComponent<PageHeader>(8);
            builder.AddAttribute(9, "Name", "Contacts");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n    <div class=\"col-7\"></div>");
            builder.CloseElement();

            builder.OpenElement(11, "fieldset");
            // Disabling the fieldset turns off every card's inputs in read-only mode, and each
            // card is also told IsReadonly directly.
            builder.AddAttribute(12, "disabled", Layout.IsReadonly);
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row gx-3 gy-3 mb-3");
            // Each card gets fresh copies of the option lists, so adding an inactive entry for one
            // card never changes PageDto or another card. For example, if card A uses inactive
            // customer X, only A's list contains X.
            foreach (var contactCard in PageDto.ContactCards) {
                var customers = new List<CustomerDto>();
                customers.AddRange(PageDto.Customers);
                var people = new List<PersonDto>();
                people.AddRange(PageDto.People);

                // CustomerDto is read without a null check, so every card must have one. PersonDto
                // may be null.
                if (!contactCard.CustomerDto.IsActive) {
                    customers.Add(contactCard.CustomerDto);
                }
                if (contactCard.PersonDto != null && !contactCard.PersonDto.IsActive) {
                    people.Add(contactCard.PersonDto);
                }

                builder.OpenComponent<ProjectContactCard>(15);
                builder.AddAttribute(16, "ContactCardDto", contactCard);
                builder.AddAttribute(17, "People", people);
                builder.AddAttribute(18, "ContactTypes", PageDto.ContactTypes);
                builder.AddAttribute(19, "Customers", customers);
                builder.AddAttribute(20, "IsReadonly", Layout.IsReadonly);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The add form is only rendered when the layout allows editing.
            if (!Layout.IsReadonly) {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "row gx-3 gy-3 mb-3");
                builder.AddMarkupContent(23, "<h5 class=\"card-title\">Add New Contact Card</h5>\n      ");
                builder.OpenComponent<AddEditContactCard>(24);
                builder.AddAttribute(25, "ContactCardDto", NewContactCard);
                builder.AddAttribute(26, "People", PageDto.People);
                builder.AddAttribute(27, "ContactTypes", PageDto.ContactTypes);
                builder.AddAttribute(28, "Customers", PageDto.Customers);
                // The callbacks are created with this component as receiver, so it re-renders
                // after Add or ResetAdd finishes.
                builder.AddAttribute(29, "SaveClicked", EventCallback.Factory.Create<ContactCardDto>(this, Add));
                builder.AddAttribute(30, "CancelClicked", EventCallback.Factory.Create<ContactCardDto>(this, ResetAdd));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        protected override void OnInitialized() {
            // This must be paired with the unsubscription in Dispose.
            Layout.DtoUpdated += StateHasChanged;
        }

        protected override async Task OnParametersSetAsync() {
            Layout.SetProjectId(projectId);
            // This runs on every parameter change, so moving to another projectId reloads the data
            // into the same component instance.
            PageDto = await coreAuthorizedClient.GetProjectContactsPage(projectId);
            if (PageDto == null) return;

            ResetAdd();
        }

        private void ResetAdd() {
            // Assigning a new instance replaces the object bound to the add form, which clears the
            // previous input.
            NewContactCard = new() {
                ProjectId = projectId,
                IsUpdated = true
            };
        }

        private async Task Add(ContactCardDto editedContactCard) {
            // If the save returns null, the draft is kept so the user can edit it and try again.
            var newContactCard = await coreAuthorizedClient.SaveContactCard(editedContactCard);

            if (newContactCard != null) {
                // The card is added locally without reloading the page, and the EventCallback
                // re-renders the list.
                PageDto.ContactCards.Add(newContactCard);
                ResetAdd();
                toastService.ShowSuccess("Save Successful");
            }
            else {
                toastService.ShowError("Error adding Contact Card!  Please try again.");
            }
        }

        void IDisposable.Dispose() {
            // Removing the handler stops the layout from keeping this page alive and calling
            // StateHasChanged after disposal.
            Layout.DtoUpdated -= StateHasChanged;
        }
    }
}
