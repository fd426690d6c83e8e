/*
 * Renders one project contact card, switching between a display of the customer and optional
 * person and an embedded AddEditContactCard editor. Display mode builds its markup by hand with
 * numbered render-tree calls and offers Edit and Remove actions. Remove calls the authorized
 * client and reports the result with a toast. Edit mode passes the card and lookup lists to the
 * editor and gets save or cancel callbacks, which write back ContactCardDto and clear EditMode.
 * The component-local flags EditMode, Expanded and DeletedCard decide what each render produces.
 */
using Blazored.Modal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.Toast.Services;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Core.Code;
using MELVATIA.Web.Common;

namespace MELVATIA.Web.Client.Core.Shared.Project
{
    [Authorize]
    public class ProjectContactCard : ComponentBase
    {
        [Inject]
        private IToastService toastService { get; set; }

        [Inject]
        private CoreAuthorizedClient coreAuthorizedClient { get; set; }

        [Parameter]
        public ContactCardDto ContactCardDto { get; set; }

        [Parameter]
        public bool EditMode { get; set; }

        [Parameter]
        public bool IsReadonly { get; set; }

        /// <summary>
        /// The lookup lists default to empty lists, so the editor gets non-null collections even
        /// when the parent does not supply them.
        /// </summary>
        [Parameter]
        public List<PersonDto> People { get; set; } = new List<PersonDto>();

        [Parameter]
        public List<ContactTypeDto> ContactTypes { get; set; } = new List<ContactTypeDto>();

        [Parameter]
        public List<CustomerDto> Customers { get; set; } = new List<CustomerDto>();

        /// <summary>
        /// Flipped by ShowHideDetails, and read only when the person has data beyond the required
        /// fields.
        /// </summary>
        public bool Expanded { get; set; }

        /// <summary>
        /// Set only after the server confirms removal; from then on BuildRenderTree emits nothing
        /// for this card.
        /// </summary>
        public bool DeletedCard { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before any Open call leaves an empty tree, so a removed card vanishes
            // without the parent having to drop it.
            if (DeletedCard)
            {
                return;
            }

            if (EditMode)
            {
                // The editor gets the current ContactCardDto and answers through SaveClicked and
                // CancelClicked. These are created with this as receiver, so the card re-renders
                // after either handler runs.
                builder.OpenComponent<AddEditContactCard>(0);
                builder.AddAttribute(1, "ContactCardDto", ContactCardDto);
                builder.AddAttribute(2, "People", People);
                builder.AddAttribute(3, "ContactTypes", ContactTypes);
                builder.AddAttribute(4, "Customers", Customers);
                builder.AddAttribute(5, "SaveClicked", EventCallback.Factory.Create<ContactCardDto>(this, EditContact));
                builder.AddAttribute(6, "CancelClicked", EventCallback.Factory.Create<ContactCardDto>(this, CancelEdit));
                builder.CloseComponent();
                return;
            }

            // Sequence numbers are fixed literals tied to source position, which Blazor's diffing
            // needs to match elements across renders. The gaps between groups leave room. The
            // fieldset disables its contents when IsReadonly is true.
            builder.OpenElement(10, "fieldset");
            builder.AddAttribute(11, "disabled", IsReadonly);
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-md-6 col-lg-4");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "card contactcard nice-box-shadow");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "card-body");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-8");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "contactheader");
            // This dereferences ContactCardDto and its CustomerDto without checks, so both must be
            // non-null whenever display mode renders.
            builder.AddContent(24, EnumExtensions.GetDisplayName(ContactCardDto.CustomerDto.ContactTypeId));
            builder.CloseElement();
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "contactnames");
            builder.AddContent(27, ContactCardDto.CustomerDto.Name);
            builder.AddContent(28, " ");
            // AddActiveMarker opens a region at the given sequence, so its inner numbers 0 to 3
            // cannot collide with this method's own numbers.
            AddActiveMarker(builder, 29, ContactCardDto.CustomerDto.IsActive);
            builder.CloseElement();
            // The person line is optional; a card with only a customer renders just the customer
            // name.
            if (ContactCardDto.PersonDto != null)
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "contactnames");
                builder.AddContent(32, ContactCardDto.PersonDto.FullName);
                builder.AddContent(33, " ");
                AddActiveMarker(builder, 34, ContactCardDto.PersonDto.IsActive);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-4 text-end");
            // When IsReadonly is true, the Edit and Remove actions are left out entirely rather
            // than only disabled by the fieldset.
            if (!IsReadonly)
            {
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "pb-1");
                builder.OpenElement(44, "span");
                builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EditCard));
                builder.AddAttribute(46, "class", "cardaction actionedit");
                builder.AddMarkupContent(47, "<i class=\"fa fa-edit\"></i> Edit");
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(48, "div");
                builder.AddAttribute(49, "class", "pb-1");
                builder.OpenElement(50, "span");
                builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveCard));
                builder.AddAttribute(52, "class", "cardaction actionremove");
                builder.AddMarkupContent(53, "<i class=\"fa fa-trash\"></i> Remove");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // The expander appears only for a person with non-required data; otherwise the card
            // ends after the header row.
            if (ContactCardDto.PersonDto != null && ContactCardDto.PersonDto.IncludesNonRequiredData())
            {
                if (!Expanded)
                {
                    builder.OpenElement(60, "div");
                    builder.AddAttribute(61, "class", "expandbuttonwrapper");
                    builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowHideDetails));
                    builder.AddMarkupContent(63, "<button class=\"contactcardexpand\" type=\"button\">see more &nbsp;<i class=\"fa fa-chevron-down\"></i></button>");
                    builder.CloseElement();
                }
                else
                {
                    // Expanded shows the formatted phone, email, title and notes, followed by a
                    // hide button that toggles Expanded back.
                    builder.AddMarkupContent(70, "<hr>");
                    builder.OpenElement(71, "div");
                    builder.AddAttribute(72, "class", "contactcardmoreinfo subdetail-text");
                    AddDetailRow(builder, 73, "Phone", StringExtensions.FormatPhoneNumber(ContactCardDto.PersonDto.Phone));
                    AddDetailRow(builder, 74, "Email", ContactCardDto.PersonDto.Email);
                    AddDetailRow(builder, 75, "Title", ContactCardDto.PersonDto.JobTitle);
                    AddDetailRow(builder, 76, "Notes", ContactCardDto.PersonDto.Notes);
                    builder.CloseElement();
                    builder.OpenElement(77, "div");
                    builder.AddAttribute(78, "class", "expandbuttonwrapper");
                    builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowHideDetails));
                    builder.AddMarkupContent(80, "<button class=\"contactcardexpand\" type=\"button\">hide &nbsp;<i class=\"fa fa-chevron-up\"></i></button>");
                    builder.CloseElement();
                }
            }

            // These close, in reverse order of opening, the card-body div, the card div, the
            // column div and the fieldset.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private static void AddActiveMarker(RenderTreeBuilder builder, int sequence, bool value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<IsActive>(0);
            builder.AddAttribute(1, "Value", value);
            builder.AddAttribute(2, "HideOnTrue", true);
            builder.AddAttribute(3, "UseValueText", true);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Like AddActiveMarker, this uses a region so several rows can share inner sequence
        /// numbers 0 to 2 while each row keeps a distinct outer sequence (73 to 76).
        /// </summary>
        private static void AddDetailRow(RenderTreeBuilder builder, int sequence, string title, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ContactCardDetailRow>(0);
            builder.AddAttribute(1, "Title", title);
            builder.AddAttribute(2, "Value", value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// No StateHasChanged call is needed here because the event callback re-renders this
        /// component after the handler returns.
        /// </summary>
        private void ShowHideDetails()
        {
            Expanded = !Expanded;
        }

        /// <summary>
        /// The next render takes the EditMode branch and replaces the display with the editor.
        /// </summary>
        private void EditCard()
        {
            EditMode = true;
        }

        private async Task RemoveCard()
        {
            // Any non-null result from RemoveContactCard counts as success. A null result shows an
            // error toast and leaves the card visible.
            if (await coreAuthorizedClient.RemoveContactCard(ContactCardDto.ContactCardId) != null)
            {
                toastService.ShowSuccess("Remove Contact Card Success");
                DeletedCard = true;
            }
            else
            {
                toastService.ShowError("Error removing Contact Card!  Please try again.");
            }
        }
        
        private async Task EditContact(ContactCardDto editedContactCard)
        {
            // An unchanged card skips the server call, shows an info toast and stays in edit mode.
            if (editedContactCard.IsUpdated)
            {
                var savedContactCard = await coreAuthorizedClient.SaveContactCard(editedContactCard);
                if (savedContactCard != null) 
                { 
                    (ContactCardDto.CustomerDto, ContactCardDto.PersonDto) = (savedContactCard.CustomerDto, savedContactCard.PersonDto);
                    ContactCardDto = savedContactCard;
                    // Edit mode ends only after a successful save; on failure the editor stays
                    // open with the user's changes.
                    EditMode = false;
                    toastService.ShowSuccess("Save Successful");
                }
                else
                {
                    toastService.ShowError("Error editing Contact Card!  Please try again.");
                }

            }
            else
            {
                toastService.ShowInfo("No Changes Detected.");
            }
        }

        /// <summary>
        /// The card from the editor's cancel callback becomes the displayed card, and edit mode
        /// ends without any server call.
        /// </summary>
        private void CancelEdit(ContactCardDto originalContactCard)
        {
            ContactCardDto = originalContactCard;
            EditMode = false;
        }
    }
}
