/*
 * Renders a section header as a single link to HeaderUrl with an edit icon before the title. The
 * icon is raw markup, while HeaderTitle goes through AddContent and is encoded as text.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MELVATIA.Web.Client.Core.Shared.Project;

[Authorize]
public class ProjectOverviewTitle : ComponentBase {
    [Parameter]
    public string? HeaderTitle { get; set; }

    [Parameter]
    public string? HeaderUrl { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HeaderUrl);
        builder.AddAttribute(2, "class", "overview-title");
        builder.AddMarkupContent(3, "<i class=\"fa-solid fa-edit\"></i>");
        builder.AddContent(4, HeaderTitle);
        builder.CloseElement();
    }
}
