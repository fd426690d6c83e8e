
/*
 * Lists contact people. The data is fetched once on initialization. The page header and, for users
 * with the ContactAdd policy, an Add New link render right away; a busy indicator shows until the
 * list arrives, and then PeopleList displays it.
 */
namespace MELVATIA.Web.Client.Core.Pages
{
  using System.Threading.Tasks;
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
  using MELVATIA.Infrastructure.Dtos.Gateway;
  using MELVATIA.Web.Client.Common.Helpers;
  using MELVATIA.Web.Client.Core.Services;
  using MELVATIA.Web.Client.Core.Shared.Contact;

  /// <summary>
  /// The user must be signed in and must also satisfy the ContactView policy.
  /// </summary>
  [Authorize]
  [Authorize(Policy = "ContactView")]
  [Route("/contacts/people")]
  public class ContactPeople : ComponentBase
  {
    #region Properties
    /// <summary>
    /// Null until OnInitializedAsync completes; the render checks it before use.
    /// </summary>
    private ContactPeoplePageDto pageDto;
    #endregion

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Contact People")));
      builder.CloseComponent();
      builder.AddMarkupContent(3, "\n\n");

      builder.OpenElement(4, "div");
      builder.AddAttribute(5, "class", "row mb-2");

      builder.OpenElement(6, "div");
      builder.AddAttribute(7, "class", "col-sm-6");
      builder.OpenComponent<PageHeader>(8);
      builder.AddAttribute(9, "Name", "Contact People");
      builder.CloseComponent();
      builder.CloseElement();

      builder.AddMarkupContent(10, "\n  ");
      builder.OpenElement(11, "div");
      builder.AddAttribute(12, "class", "col-sm-6 text-sm-start text-md-end");
      builder.OpenComponent<AuthorizeView>(13);
      builder.AddAttribute(14, "Policy", "ContactAdd");
      builder.AddAttribute(15, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => content =>
        content.AddMarkupContent(16, "<a class=\"btn btn-primary\" href=\"/contacts/person\" accesskey=\"A\"><i class=\"fas fa-plus\"></i> Add New</a>")));
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();

      // The header and button are built before this check, so they appear while loading; if the
      // fetch returns null or a null List, the busy indicator stays.
      if (this.pageDto?.List is null)
      {
        builder.OpenComponent<BusyIndicator>(17);
        builder.CloseComponent();
        return;
      }

      builder.OpenComponent<PeopleList>(18);
      builder.AddAttribute(19, "List", this.pageDto.List);
      builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
      // Fetched once only; nothing here reloads the list afterwards.
      this.pageDto = await this.coreAuthorizedClient.GetContactPeoplePage();
    }
  }
}
