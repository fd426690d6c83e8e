/*
 * Lists system users with an Add New link that opens the user editor without an id. The list is
 * fetched once in OnInitializedAsync, and rendering checks whether it has arrived.
 */
using System.Threading.Tasks;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Core.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MELVATIA.Web.Client.Core.Pages;

[Authorize]
[Route("/systemUsers")]
public class SystemUsers : ComponentBase
{
  private UsersPageDto pageDto;

  [Inject]
  private CoreAuthorizedClient coreAuthorizedClient { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<PageTitle>(0);
    builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "System Users")));
    builder.CloseComponent();
    builder.AddMarkupContent(3, "\n\n");

    builder.OpenElement(4, "div");
    builder.AddAttribute(5, "class", "row mb-2");
    builder.OpenElement(6, "div");
    builder.AddAttribute(7, "class", "col-sm-6");
    builder.OpenComponent<PageHeader>(8);
    builder.AddAttribute(9, "Name", "System Users");
    builder.CloseComponent();
    builder.CloseElement();
    builder.AddMarkupContent(10, "\n  ");
    // The link has no id, so the editor route receives a null userId.
    builder.AddMarkupContent(11, "<div class=\"col-sm-6 text-sm-start text-md-end\"><a class=\"btn btn-primary\" href=\"/systemuser\" accesskey=\"A\"><i class=\"fas fa-plus\"></i> Add New</a></div>");
    builder.CloseElement();

    // The title, header and Add New button render at once; the busy indicator stands in for the
    // list until it is not null, and it stays if the fetch returns null.
    if (pageDto?.List == null)
    {
      builder.OpenComponent<BusyIndicator>(12);
      builder.CloseComponent();
      return;
    }

    builder.OpenComponent<UsersList>(13);
    builder.AddAttribute(14, "List", pageDto.List);
    // This page always passes IsAdmin as true to the list component.
    builder.AddAttribute(15, "IsAdmin", true);
    builder.CloseComponent();
  }

  protected override async Task OnInitializedAsync()
  {
    // The fetch runs once per component instance; the framework renders again when this task
    // finishes, which replaces the busy indicator.
    pageDto = await coreAuthorizedClient.GetSystemUsersPage();
  }
}
