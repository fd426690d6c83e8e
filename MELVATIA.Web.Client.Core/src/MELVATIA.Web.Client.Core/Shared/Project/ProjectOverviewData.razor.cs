/*
 * Renders one labelled value in a project overview card. When no edit URL is given, the value is
 * plain text styled by whether it holds the "No Data" placeholder; otherwise it is a link with an
 * edit icon. A help button is added when a tooltip is set, and clicking it opens the tooltip text
 * in an alert dialog. OnParametersSet swaps blank values for the placeholder before each render,
 * so IsNoData sees the placeholder.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.Modals;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MELVATIA.Web.Client.Core.Shared.Project;

[Authorize]
public class ProjectOverviewData : ComponentBase {
    [Parameter]
    public string? DataLabel { get; set; }

    [Parameter]
    public string? DataEditUrl { get; set; }

    [Parameter]
    public string DataValue { get; set; } = "No Data";

    [Parameter]
    public string? Tooltip { get; set; }

    /// <summary>
    /// The same literal is the parameter default and the OnParametersSet fallback, so all three
    /// must change together or the nodata styling stops matching.
    /// </summary>
    public bool IsNoData => DataValue == "No Data";

    [Inject] private IModalService modalService { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card-text hover");
        builder.AddContent(2, DataLabel);
        builder.AddMarkupContent(3, ":\n\n");
        // A whitespace-only URL counts as no URL and falls back to plain text.
        if (string.IsNullOrWhiteSpace(DataEditUrl)) {
            builder.OpenElement(4, "div");
            // For example, DataValue "No Data" gives the classes "overview-datavalue
            // overview-nodata", and "1200" gives "overview-datavalue overview-data".
            builder.AddAttribute(5, "class", "overview-datavalue " + (IsNoData ? "overview-nodata" : "overview-data"));
            builder.AddContent(6, DataValue);
            builder.CloseElement();
        } else {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "overview-datavalue");
            builder.OpenElement(9, "a");
            builder.AddAttribute(10, "href", DataEditUrl);
            builder.AddAttribute(11, "class", "btn btn-sm btn-link");
            builder.OpenComponent<EditIcon>(12);
            builder.AddAttribute(13, "ShowReadonly", false);
            builder.CloseComponent();
            builder.AddContent(14, " ");
            builder.AddContent(15, DataValue);
            builder.CloseElement();
            builder.CloseElement();
        }
        // This check uses IsNullOrEmpty rather than IsNullOrWhiteSpace, so a whitespace-only
        // tooltip still shows the help button.
        if (!string.IsNullOrEmpty(Tooltip)) {
            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "type", "button");
            builder.AddAttribute(18, "class", "ms-2 btn btn-xs btn-outline-info");
            // Passing this as the receiver makes Blazor re-render the component once the async
            // handler finishes.
            builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowTooltip));
            builder.AddAttribute(20, "title", "Help");
            builder.AddMarkupContent(21, "<i class=\"fa-solid fa-question\"></i>");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Runs after every parameter update, so a null, empty or whitespace value from the parent
    /// becomes the placeholder before rendering.
    /// </summary>
    protected override void OnParametersSet() {
        if (string.IsNullOrWhiteSpace(DataValue)) {
            DataValue = "No Data";
        }
    }

    /// <summary>
    /// The null-forgiving use of Tooltip relies on the button being rendered only when Tooltip is
    /// non-empty. Awaiting Result keeps the handler pending until the dialog closes.
    /// </summary>
    private async Task ShowTooltip() {
        var parameters = new ModalParameters();
        parameters.Add("MainText", Tooltip!);
        await modalService.Show<AlertDialog>("Help", parameters, new ModalOptions {
            UseCustomLayout = true
        }).Result;
    }
}
