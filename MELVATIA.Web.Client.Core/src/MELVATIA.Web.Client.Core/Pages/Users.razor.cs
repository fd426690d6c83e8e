/*
 * Shows the users overview page: once the page data has loaded, it shows how many users are active
 * against the user limit, an Add New link for users allowed to add, and the user list. Until then
 * it shows a busy indicator. `OnInitializedAsync` fetches the page data once through the
 * authorized client and fills `pageDto`. `BuildRenderTree` reads `pageDto` on every render, so
 * which parts appear depends on whether that fetch has finished.
 */
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Core.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELVATIA.Web.Client.Core.Pages
{
  [Authorize]
  [Authorize(Policy = "UserView")]
  [Route("/users")]
  public class Users : ComponentBase
  {
    [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    /// <summary>
    /// Stays null until `OnInitializedAsync` finishes, and also stays null if the client returns
    /// null; a null `List` is treated as not loaded.
    /// </summary>
    private UsersPageDto pageDto;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Users")));
      builder.CloseComponent();
      builder.AddMarkupContent(3, "\n\n");

      builder.OpenElement(4, "div");
      builder.AddAttribute(5, "class", "row mb-2");

      builder.OpenElement(6, "div");
      builder.AddAttribute(7, "class", "col-sm-4");
      builder.OpenComponent<PageHeader>(8);
      builder.AddAttribute(9, "Name", "Users");
      builder.CloseComponent();
      builder.CloseElement();
      builder.AddMarkupContent(10, "\n  ");

      builder.OpenElement(11, "div");
      builder.AddAttribute(12, "class", "col-sm-4 text-sm-center");
      // The counter appears only once the list exists, because `Count` would throw on a null list.
      if (pageDto?.List != null)
      {
        builder.OpenElement(13, "span");
        builder.AddMarkupContent(14, "\n        Total Active Users:\n        ");
        builder.OpenElement(15, "strong");
        // Counts only the entries flagged active, so a list of 10 with 7 active and `MaxUsers` of
        // 25 renders "7 of 25".
        builder.AddContent(16, pageDto.List.Count(w => w.IsActive));
        builder.AddContent(17, " of ");
        builder.AddContent(18, pageDto.MaxUsers);
        builder.CloseElement();
        builder.CloseElement();
      }
      builder.CloseElement();
      builder.AddMarkupContent(19, "\n  ");

      builder.OpenElement(20, "div");
      builder.AddAttribute(21, "class", "col-sm-4 text-sm-start text-md-end");
      // The Add New link is rendered only for users who satisfy the `UserAdd` policy; the column
      // itself always renders so the header layout stays the same.
      builder.OpenComponent<AuthorizeView>(22);
      builder.AddAttribute(23, "Policy", "UserAdd");
      builder.AddAttribute(24, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => content =>
        content.AddMarkupContent(25, "<a class=\"btn btn-primary\" href=\"/user\" accesskey=\"A\"><i class=\"fas fa-plus\"></i> Add New</a>")));
      builder.CloseComponent();
      builder.CloseElement();

      builder.CloseElement();

      // With no list yet, the busy indicator replaces `UsersList` and rendering stops here, so
      // `UsersList` never receives a null list.
      if (pageDto?.List == null)
      {
        builder.OpenComponent<BusyIndicator>(26);
        builder.CloseComponent();
        return;
      }

      builder.OpenComponent<UsersList>(27);
      builder.AddAttribute(28, "List", pageDto.List);
      builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
      pageDto = await coreAuthorizedClient.GetUsersPage();
    }
  }
}
