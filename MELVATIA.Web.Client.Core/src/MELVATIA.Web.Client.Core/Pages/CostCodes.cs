/*
 * Shows the cost code lookup list at /costcodes as a table that can be sorted, filtered and paged,
 * built directly with RenderTreeBuilder. OnInitializedAsync loads the page DTO and builds a map of
 * string filter operators, one per property. Until the list arrives, BuildRenderTree shows only
 * the header and a busy indicator. The filter row's selects write the chosen operators into the
 * page's fields, and the next render reads those fields back and passes them to the SmartishTable
 * filter components. The sort order modal gets a copy of the active items, and on confirm its
 * result replaces the whole list.
 */
namespace MELVATIA.Web.Client.Core.Pages;

using System.Linq.Expressions;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using SmartishTable;
using SmartishTable.Filters;
using SmartishTable.Paging;

using MELVATIA.Common;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Web.Common;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Client.Core.Services;
using Blazored.Modal.Services;
using Gateway = MELVATIA.Infrastructure.Dtos.Gateway;

[Route("/costcodes")]
[Authorize]
[Authorize(Policy = "CostCodeView")]
public partial class CostCodes : ComponentBase
{
    /// <summary>
    /// Null until OnInitializedAsync finishes its load. BuildRenderTree checks its List to choose
    /// between the busy indicator and the table, and OpenSetSortOrderModal can replace that List.
    /// </summary>
    private Gateway.CostCodesPageDto? pageDto;
    /// <summary>
    /// Set by the component reference capture each time the Root table component is rendered.
    /// </summary>
    private Root<CostCodeLookupDto>? smartishTable;
    /// <summary>
    /// Keyed by property name and built in OnInitializedAsync. The filter row indexes it with
    /// "Name", "CostCodeName" and "Code", so those keys must be present or the indexer throws
    /// KeyNotFoundException during render.
    /// </summary>
    private Dictionary<string, StringOperators>? stringOperators;
    /// <summary>
    /// Kept outside the dictionary because its filter targets the nested AuditFieldsDto. Until the
    /// user picks another operator it holds the enum's default value.
    /// </summary>
    StringOperators createdByNameOperator;

    /// <summary>
    /// Nullable only for injection; OnInitializedAsync dereferences it with the null-forgiving
    /// operator.
    /// </summary>
    [Inject]
    private CoreAuthorizedClient? coreAuthorizedClient { get; set; }

    [Inject]
    private IModalService? modalService { get; set; }

    /// <summary>
    /// Used both for the column header labels and for building the per-property string operator
    /// map.
    /// </summary>
    private List<System.Reflection.PropertyInfo> dtoProperties = PropertyReflections.CostCodeDtoProperties;
    private List<System.Reflection.PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;
    DateTimeOperators createdDateTimeOperator = DateTimeOperators.IsLaterThanOrEqual;
    /// <summary>
    /// Starts at Is, so the Active column's select first shows that option as selected. The Custom
    /// value stands for the "All" option.
    /// </summary>
    BooleanOperators? activeOperator = BooleanOperators.Is;

    /// <summary>
    /// The title and header row render on every pass. The method then returns early with a busy
    /// indicator while the list is null. Sequence numbers are fixed literals so the renderer's diff
    /// can match frames from one render to the next.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, "Cost Codes")));
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row mb-2");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-sm-6");
        builder.OpenComponent<PageHeader>(6);
        builder.AddAttribute(7, "Name", "Cost Codes");
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "col-sm-6 text-sm-start text-md-end");
        builder.OpenComponent<AuthorizeView>(10);
        builder.AddAttribute(11, "Policy", "CostCodeAdd");
        // The lambda ignores the authentication state and hands back RenderHeaderButtons as the
        // fragment. AuthorizeView renders it only when the CostCodeAdd policy passes, so users
        // without that policy see neither button.
        builder.AddAttribute(12, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => RenderHeaderButtons));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        if (pageDto?.List == null)
        {
            builder.OpenComponent<BusyIndicator>(13);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "table-responsive");
        builder.OpenComponent<Root<CostCodeLookupDto>>(16);
        builder.AddAttribute(17, "Items", pageDto.List);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)RenderTable);
        // Keeps the latest Root instance in smartishTable after each render of this component.
        builder.AddComponentReferenceCapture(19, component => smartishTable = (Root<CostCodeLookupDto>)component);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderHeaderButtons(RenderTreeBuilder builder)
    {
        // The sort order button is offered only once the list is loaded, because
        // OpenSetSortOrderModal dereferences pageDto.List with the null-forgiving operator.
        if (pageDto?.List != null)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenSetSortOrderModal));
            builder.AddAttribute(3, "class", "btn btn-info me-1");
            builder.AddMarkupContent(4, "<i class=\"fa-solid fa-shuffle\">&nbsp;</i>Set Sort Order");
            builder.CloseElement();
        }

        builder.OpenElement(5, "a");
        builder.AddAttribute(6, "class", "btn btn-primary");
        builder.AddAttribute(7, "href", "/costcode");
        builder.AddMarkupContent(8, "<i class=\"fas fa-plus\">&nbsp;</i> Add New");
        builder.CloseElement();
    }

    /// <summary>
    /// The table has eight columns, and their order must match in the header row, the filter row
    /// and RenderRow. The footer and the empty row span them with colspan 8.
    /// </summary>
    private void RenderTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", "table table-condensed table-hover DCIstyled-table");

        builder.OpenElement(2, "thead");

        builder.OpenElement(3, "tr");
        RenderSortHeader(builder, 4, o => o.Name, PropertyReflections.GetLabelName(dtoProperties, "Name", false));
        RenderSortHeader(builder, 5, o => o.CostCodeName, PropertyReflections.GetLabelName(dtoProperties, "CostCodeName", false));
        // SortOrder is the only column flagged as the default sort, so the table opens ordered by
        // it.
        RenderSortHeader(builder, 6, o => o.SortOrder, PropertyReflections.GetLabelName(dtoProperties, "SortOrder", false), true);
        RenderSortHeader(builder, 7, o => o.Code, PropertyReflections.GetLabelName(dtoProperties, "Code", false));
        builder.OpenElement(8, "th");
        // Color has no Sort component, so its header is plain text and the column cannot be
        // sorted.
        builder.AddContent(9, PropertyReflections.GetChartSettingsDtoProperty("Color").Name);
        builder.CloseElement();
        RenderSortHeader(builder, 10, o => o.AuditFieldsDto.CreatedDate, PropertyReflections.GetLabelName(auditFieldsDtoProperties, "CreatedDate", false));
        RenderSortHeader(builder, 11, o => o.AuditFieldsDto.CreatedByName, PropertyReflections.GetLabelName(auditFieldsDtoProperties, "CreatedByName", false));
        RenderSortHeader(builder, 12, o => o.IsActive, PropertyReflections.GetLabelName(dtoProperties, "IsActive", false));
        builder.CloseElement();

        builder.OpenElement(13, "tr");
        // The getter and setter close over the dictionary entry. The select reads the current
        // operator through the getter and stores the user's choice through the setter, and the
        // next render passes that operator to FilterString.
        RenderStringFilterCell(builder, 14, x => x.Name, () => stringOperators!["Name"], value => stringOperators!["Name"] = value);
        RenderStringFilterCell(builder, 15, x => x.CostCodeName, () => stringOperators!["CostCodeName"], value => stringOperators!["CostCodeName"] = value);
        // Empty cells for the SortOrder and Color columns keep the filter row aligned with the
        // headers.
        builder.AddMarkupContent(16, "<td></td>");
        RenderStringFilterCell(builder, 17, x => x.Code, () => stringOperators!["Code"], value => stringOperators!["Code"] = value);
        builder.AddMarkupContent(18, "<td></td>");
        RenderCreatedDateFilterCell(builder, 19);
        RenderStringFilterCell(builder, 20, x => x.AuditFieldsDto.CreatedByName, () => createdByNameOperator, value => createdByNameOperator = value);
        RenderActiveFilterCell(builder, 21);
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(22, "tbody");
        builder.OpenComponent<Repeater<CostCodeLookupDto>>(23);
        builder.AddAttribute(24, "ChildContent", (RenderFragment<Repeater<CostCodeLookupDto>.RepeaterContext>)RenderRow);
        builder.AddAttribute(25, "EmptyList", (RenderFragment)RenderEmptyRow);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(26, "tfoot");
        builder.OpenElement(27, "tr");
        builder.OpenElement(28, "td");
        builder.AddAttribute(29, "colspan", "8");
        builder.OpenComponent<Pagination>(30);
        builder.AddAttribute(31, "ChildContent", (RenderFragment<Paginator>)(pager => pagerBuilder =>
        {
            pagerBuilder.OpenComponent<SmartishTablePager>(0);
            pagerBuilder.AddAttribute(1, "Paginator", pager);
            pagerBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives each call its own sequence space, so the inner numbers 0 to 4 can repeat
    /// across columns. The caller's sequence tells the regions apart. Only the default column gets
    /// a Default attribute; the others do not receive it at all.
    /// </summary>
    private static void RenderSortHeader(RenderTreeBuilder builder, int sequence, Expression<Func<CostCodeLookupDto, object>> field, string label, bool isDefault = false)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Sort<CostCodeLookupDto>>(0);
        builder.AddAttribute(1, "Field", field);
        if (isDefault)
        {
            builder.AddAttribute(2, "Default", true);
        }
        builder.AddAttribute(3, "class", "canSelect");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, label)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderStringFilterCell(RenderTreeBuilder builder, int sequence, Expression<Func<CostCodeLookupDto, object>> field, Func<StringOperators> getOperator, Action<StringOperators> setOperator)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "td");

        builder.OpenElement(1, "select");
        builder.AddAttribute(2, "class", "form-select form-select-sm");
        // The value and onchange pair is what @bind expands to. CreateBinder parses the selected
        // option's text back into the enum and calls setOperator. SetUpdatesAttributeName tells
        // the renderer that the browser itself changes "value".
        builder.AddAttribute(3, "value", BindConverter.FormatValue(getOperator()));
        builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder(this, setOperator, getOperator()));
        builder.SetUpdatesAttributeName("value");
        foreach (var stringOperator in EnumExtensions.GetList<StringOperators>(StringOperators.Custom))
        {
            builder.OpenElement(5, "option");
            builder.AddAttribute(6, "value", stringOperator);
            builder.AddContent(7, EnumExtensions.GetDisplayName(stringOperator));
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenComponent<FilterString<CostCodeLookupDto>>(8);
        builder.AddAttribute(9, "Field", field);
        // The operator is read at render time. After a change event the component re-renders,
        // which hands FilterString the new operator.
        builder.AddAttribute(10, "Operator", getOperator());
        builder.AddAttribute(11, "ChildContent", (RenderFragment<FilterContext<string>>)RenderTextSearch);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Binds the text box to the filter value on the oninput event, so the filter updates with each
    /// keystroke rather than when the box loses focus.
    /// </summary>
    private RenderFragment RenderTextSearch(FilterContext<string> filterContext) => builder =>
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        builder.AddAttribute(2, "name", "Search");
        builder.AddAttribute(3, "class", "form-control form-control-sm");
        builder.AddAttribute(4, "value", BindConverter.FormatValue(filterContext.FilterValue));
        builder.AddAttribute(5, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => filterContext.FilterValue = value, filterContext.FilterValue));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
    };

    /// <summary>
    /// Follows the same select and bind pattern as the string filter cells. The operator lives in
    /// createdDateTimeOperator, and the filter targets the nested CreatedDate as a nullable
    /// DateOnly.
    /// </summary>
    private void RenderCreatedDateFilterCell(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "td");

        builder.OpenElement(1, "select");
        builder.AddAttribute(2, "class", "form-select form-select-sm");
        builder.AddAttribute(3, "value", BindConverter.FormatValue(createdDateTimeOperator));
        builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder(this, (DateTimeOperators value) => createdDateTimeOperator = value, createdDateTimeOperator));
        builder.SetUpdatesAttributeName("value");
        foreach (var dateTimeOperator in EnumExtensions.GetList<DateTimeOperators>(DateTimeOperators.Custom))
        {
            builder.OpenElement(5, "option");
            builder.AddAttribute(6, "value", dateTimeOperator);
            builder.AddContent(7, EnumExtensions.GetDisplayName(dateTimeOperator));
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenComponent<FilterDatesTimes<CostCodeLookupDto, DateOnly?>>(8);
        builder.AddAttribute(9, "Field", (Expression<Func<CostCodeLookupDto, object>>)(x => x.AuditFieldsDto.CreatedDate));
        builder.AddAttribute(10, "Operator", createdDateTimeOperator);
        builder.AddAttribute(11, "ChildContent", (RenderFragment<FilterContext<DateOnly?>>)(filterContext => input =>
        {
            input.OpenElement(0, "input");
            input.AddAttribute(1, "type", "date");
            input.AddAttribute(2, "name", "Search");
            input.AddAttribute(3, "class", "form-control form-control-sm");
            // HTML date inputs exchange values in the yyyy-MM-dd form. Using the invariant culture
            // keeps formatting independent of the user's locale.
            input.AddAttribute(4, "value", BindConverter.FormatValue(filterContext.FilterValue, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            // Parses with the same format. Because the target type is nullable, clearing the input
            // binds null instead of failing to parse.
            input.AddAttribute(5, "oninput", EventCallback.Factory.CreateBinder(this, (DateOnly? value) => filterContext.FilterValue = value, filterContext.FilterValue, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            input.SetUpdatesAttributeName("value");
            input.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Unlike the string cells, the options here are built by hand: "All" for Custom, then Yes or
    /// No labels.
    /// </summary>
    private void RenderActiveFilterCell(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "td");

        builder.OpenElement(1, "select");
        builder.AddAttribute(2, "class", "form-select form-select-sm");
        builder.AddAttribute(3, "value", BindConverter.FormatValue(activeOperator));
        builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder(this, (BooleanOperators? value) => activeOperator = value, activeOperator));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(5, "option");
        builder.AddAttribute(6, "value", BooleanOperators.Custom);
        builder.AddContent(7, "All");
        builder.CloseElement();
        // Keeps only Is and the members numerically after it. Is is labelled "Yes" and every other
        // member kept is labelled "No".
        foreach (var booleanOperator in EnumExtensions.GetList<BooleanOperators>(BooleanOperators.Custom).Where(w => w >= BooleanOperators.Is))
        {
            builder.OpenElement(8, "option");
            // Marks the option that matches activeOperator as selected, alongside the select's
            // bound value.
            builder.AddAttribute(9, "selected", activeOperator == booleanOperator);
            builder.AddAttribute(10, "value", booleanOperator);
            builder.AddContent(11, booleanOperator == BooleanOperators.Is ? "Yes" : "No");
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenComponent<FilterBoolean<CostCodeLookupDto>>(12);
        builder.AddAttribute(13, "Field", (Expression<Func<CostCodeLookupDto, object>>)(o => o.IsActive));
        builder.AddAttribute(14, "Operator", activeOperator);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Produces one row per item, with cells in the same order as the header. The first cell links
    /// to the item's edit page.
    /// </summary>
    private RenderFragment RenderRow(Repeater<CostCodeLookupDto>.RepeaterContext row) => builder =>
    {
        builder.OpenElement(0, "tr");
        builder.AddAttribute(1, "class", "align-middle");

        builder.OpenElement(2, "td");
        builder.OpenElement(3, "a");
        builder.AddAttribute(4, "class", "btn btn-link btn-sm");
        // The edit page is addressed by CostCodeLookupId, while the link text shows Name.
        builder.AddAttribute(5, "href", $"/costcode/{row.Item.CostCodeLookupId}");
        builder.AddMarkupContent(6, "<span class=\"fa fa-edit\"></span>\n");
        builder.AddContent(7, row.Item.Name);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(8, "td");
        builder.AddContent(9, row.Item.CostCodeName);
        builder.CloseElement();

        builder.OpenElement(10, "td");
        builder.AddAttribute(11, "class", "text-end");
        builder.AddContent(12, row.Item.SortOrder);
        builder.CloseElement();

        builder.OpenElement(13, "td");
        builder.AddContent(14, row.Item.Code);
        builder.CloseElement();

        builder.OpenElement(15, "td");
        builder.OpenComponent<ColorSwatch>(16);
        // ChartSettings may be null, in which case the swatch receives a null color.
        builder.AddAttribute(17, "ColorHex", row.Item.ChartSettings?.Color);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(18, "td");
        builder.AddAttribute(19, "class", "text-end");
        // ToString with no format uses the current culture, so the text shown depends on the
        // user's locale.
        builder.AddContent(20, row.Item.AuditFieldsDto.CreatedDate.ToString());
        builder.CloseElement();

        builder.OpenElement(21, "td");
        builder.AddContent(22, row.Item.AuditFieldsDto.CreatedByName);
        builder.CloseElement();

        builder.OpenElement(23, "td");
        builder.AddAttribute(24, "class", "text-center");
        builder.OpenComponent<IsActive>(25);
        builder.AddAttribute(26, "Value", row.Item.IsActive);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    };

    /// <summary>
    /// Rendered by the Repeater when there are no rows to show. It spans all eight columns.
    /// </summary>
    private static void RenderEmptyRow(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        builder.AddAttribute(2, "colspan", "8");
        builder.OpenComponent<EmptyDataRow>(3);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// pageDto and stringOperators are assigned in the same continuation with no await between
    /// them. So when the render that follows completion shows the table, the operator dictionary
    /// already exists.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        pageDto = await coreAuthorizedClient!.GetCostCodesPage();
        // Every property's string filter starts at StringOperators.None.
        stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties, StringOperators.None);
    }

    /// <summary>
    /// Hands the modal the active items in their current order. A cancelled modal leaves the list
    /// untouched.
    /// </summary>
    private async Task OpenSetSortOrderModal()
    {
        var modalParameters = new Blazored.Modal.ModalParameters();
        // Inactive items are dropped. Items with no SortOrder sort last through Int32.MaxValue,
        // and ties are broken by Name. For example, SortOrder values 3, null and 1 come out as 1,
        // 3, null. The JSON round trip gives the modal separate objects, so edits made in the
        // modal do not touch the table's rows.
        modalParameters.Add("List", pageDto!.List!
            .Where(w => w.IsActive)
            .OrderBy(o => o.SortOrder ?? Int32.MaxValue)
            .ThenBy(o => o.Name)
            .SerializeJson()
            .DeserializeJson<List<CostCodeLookupDto>>());

        // DisableBackgroundCancel stops a click outside the modal from closing it, so the modal
        // can only be closed from within its own layout.
        var modalOptions = new Blazored.Modal.ModalOptions
        {
            DisableBackgroundCancel = true,
            UseCustomLayout = true
        };

        var result = await modalService!.Show<Modals.CostCodeSortOrderModal>("Cost Code Sorting", modalParameters, modalOptions).Result;
        if (result.Cancelled == false)
        {
            // The list is replaced wholesale by the modal's data. If that data is not a
            // List<CostCodeLookupDto>, the `as` cast yields null and the page falls back to the
            // busy indicator.
            pageDto!.List = result.Data as List<CostCodeLookupDto>;
        }
    }
}
