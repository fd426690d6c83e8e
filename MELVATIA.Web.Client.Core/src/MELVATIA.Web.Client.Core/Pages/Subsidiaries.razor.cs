/*
 * Renders the subsidiaries list page in hand-written render-tree code. OnInitializedAsync sets the
 * string filter operators and then fetches one page DTO. BuildRenderTree draws a header row with
 * the active count and a policy-gated Add link, then a SmartishTable grid. The grid has sort
 * headers, a row of filter cells, one row per subsidiary, an empty-result row and a pager.
 * Operator choices live in this component's fields, and each select writes its field through a
 * binder. The next render then passes the new operator to the matching filter component. Until the
 * DTO and its list arrive, a busy indicator stands where the table would be.
 */
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SmartishTable;
using SmartishTable.Filters;
using SmartishTable.Paging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;

namespace MELVATIA.Web.Client.Core.Pages
{
    [Authorize]
    [Authorize(Policy = "SubsidiaryView")]
    [Route("/subsidiaries")]
    public class Subsidiaries : ComponentBase
    {
        [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; } = default!;
        
        /// <summary>
        /// Stays null until the awaited fetch in OnInitializedAsync completes. Blazor renders once
        /// while that await is pending, which is why BuildRenderTree checks it for null.
        /// </summary>
        private SubsidiariesPageDto pageDto = default!;
        /// <summary>
        /// Set by the component reference capture in BuildRenderTree each time the table component
        /// is rendered.
        /// </summary>
        private Root<SubsidiaryDto> smartishTable = default!;
        /// <summary>
        /// Operators for string columns, keyed by property name. BuildTable reads the "Name" and
        /// "SubsidiaryCode" keys with the indexer, so both must be present or the render throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, StringOperators> stringOperators = default!;
        private NumericOperators divisionCountOperator = NumericOperators.IsEqualTo;
        /// <summary>
        /// Starts at IsTrue, which the Active column's select shows as "Yes". Nullable so the
        /// binder on the select can carry a missing value.
        /// </summary>
        private BooleanOperators? activeOperator = BooleanOperators.IsTrue;
        private DateTimeOperators createdDateTimeOperator = DateTimeOperators.Any;
        /// <summary>
        /// The created-by column's operator is kept apart from the dictionary. It starts at the
        /// enum's default value rather than at StartsWith.
        /// </summary>
        private StringOperators createdByNameOperator;
        
        /// <summary>
        /// Both property lists are handed to PropertyReflections.GetLabelName to produce the column
        /// header text.
        /// </summary>
        private List<PropertyInfo> dtoProperties = PropertyReflections.SubsidiaryDtoProperties;
        private List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

        protected override async Task OnInitializedAsync()
        {
            // Runs before the await, so the dictionary exists before any render. Every string
            // property starts with StartsWith as its operator.
            stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties, StringOperators.StartsWith);
            pageDto = await coreAuthorizedClient.GetSubsidiariesPage();
        }

        /// <summary>
        /// The page header always renders. The method returns early with a busy indicator until the
        /// list is available, so BuildTable never runs against a null list.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Subsidiaries")));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row mb-2");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-sm-4");
            builder.OpenComponent<PageHeader>(7);
            builder.AddAttribute(8, "Name", "Subsidiaries");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-sm-4 text-sm-center");
            // Counts active rows against the limit. For example, 3 rows with IsActive set and
            // MaxSubsidiaries of 10 reads "3 of 10".
            if (pageDto != null)
            {
                builder.OpenElement(11, "span");
                builder.AddContent(12, "Total Active Subsidaires: ");
                builder.OpenElement(13, "strong");
                builder.AddContent(14, pageDto.List.Count(w => w.IsActive));
                builder.AddContent(15, " of ");
                builder.AddContent(16, pageDto.MaxSubsidiaries);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-sm-4 text-sm-start text-md-end");
            // The Add New link is emitted only for users who satisfy the SubsidiaryAdd policy. The
            // authentication state passed to the fragment is not used.
            builder.OpenComponent<AuthorizeView>(19);
            builder.AddAttribute(20, "Policy", "SubsidiaryAdd");
            builder.AddAttribute(21, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => content =>
                content.AddMarkupContent(22, "<a class=\"btn btn-primary\" href=\"/subsidiary\" accesskey=\"A\"><i class=\"fas fa-plus\"></i> Add New</a>")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            if (pageDto?.List == null)
            {
                builder.OpenComponent<BusyIndicator>(23);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "table-responsive");
            builder.OpenComponent<Root<SubsidiaryDto>>(26);
            builder.AddAttribute(27, "Items", pageDto.List);
            // The table body is delegated to BuildTable, which the table component renders as its
            // child content over Items.
            builder.AddAttribute(28, "ChildContent", (RenderFragment)BuildTable);
            builder.AddComponentReferenceCapture(29, component => smartishTable = (Root<SubsidiaryDto>)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the table's sort header row, filter row, repeated body and pager footer. The six
        /// columns must appear in the same order here, in the filter row, in BuildRow, and in the
        /// colspan of 6 used by the footer and the empty row.
        /// </summary>
        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-condensed table-hover DCIstyled-table");

            builder.OpenElement(2, "thead");
            builder.OpenElement(3, "tr");
            // Name is the only header marked Default, so it gives the initial sort.
            AddSortHeader(builder, o => o.Name, dtoProperties, "Name", true);
            AddSortHeader(builder, o => o.SubsidiaryCode, dtoProperties, "SubsidiaryCode");
            AddSortHeader(builder, o => o.DivisionCount, dtoProperties, "DivisionCount");
            // This column sorts on CreatedDateTime, while its filter and its cell use CreatedDate.
            AddSortHeader(builder, o => o.AuditFieldsDto.CreatedDateTime, auditFieldsDtoProperties, "CreatedDate");
            AddSortHeader(builder, o => o.AuditFieldsDto.CreatedByName, auditFieldsDtoProperties, "CreatedByName");
            AddSortHeader(builder, o => o.IsActive, dtoProperties, "IsActive");
            builder.CloseElement();

            builder.OpenElement(4, "tr");
            // Each setter writes the chosen operator back into the dictionary. The following
            // render reads it again and passes it to the FilterString component.
            AddStringFilterCell(builder, x => x.Name, stringOperators["Name"], value => stringOperators["Name"] = value);
            AddStringFilterCell(builder, x => x.SubsidiaryCode, stringOperators["SubsidiaryCode"], value => stringOperators["SubsidiaryCode"] = value);
            AddDivisionCountFilterCell(builder);
            AddCreatedDateFilterCell(builder);
            AddStringFilterCell(builder, x => x.AuditFieldsDto.CreatedByName, createdByNameOperator, value => createdByNameOperator = value);
            AddActiveFilterCell(builder);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(5, "tbody");
            builder.OpenComponent<Repeater<SubsidiaryDto>>(6);
            // The repeater calls BuildRow once for each item it yields.
            builder.AddAttribute(7, "ChildContent", (RenderFragment<Repeater<SubsidiaryDto>.RepeaterContext>)(row => rowBuilder => BuildRow(rowBuilder, row.Item)));
            builder.AddAttribute(8, "EmptyResultContent", (RenderFragment)BuildEmptyRow);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(9, "tfoot");
            builder.OpenElement(10, "tr");
            builder.OpenElement(11, "td");
            // Spans all six columns so the pager sits under the whole table.
            builder.AddAttribute(12, "colspan", "6");
            builder.OpenComponent<Pagination>(13);
            builder.AddAttribute(14, "ChildContent", (RenderFragment<Paginator>)(pager => pagerBuilder =>
            {
                pagerBuilder.OpenComponent<SmartishTablePager>(15);
                pagerBuilder.AddAttribute(16, "Paginator", pager);
                pagerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Emits one sort header over the given field. The label comes from the property list that
        /// holds propertyName, which is why audit columns pass auditFieldsDtoProperties. Default is
        /// added only when isDefault is true.
        /// </summary>
        private void AddSortHeader(RenderTreeBuilder builder, Expression<Func<SubsidiaryDto, object>> field, List<PropertyInfo> properties, string propertyName, bool isDefault = false)
        {
            builder.OpenComponent<Sort<SubsidiaryDto>>(0);
            builder.AddAttribute(1, "Field", field);
            if (isDefault)
            {
                builder.AddAttribute(2, "Default", true);
            }
            builder.AddAttribute(3, "class", "canSelect");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(label => label.AddContent(5, PropertyReflections.GetLabelName(properties, propertyName, false))));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a select for any operator enum. The current value is formatted into the select,
        /// and the change binder parses the chosen text back into TOperator and calls setOperator.
        /// The except value is passed to EnumExtensions.GetList, which supplies the option list.
        /// </summary>
        private void AddOperatorSelect<TOperator>(RenderTreeBuilder builder, TOperator currentOperator, Action<TOperator> setOperator, TOperator except) where TOperator : struct, Enum
        {
            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "class", "form-select form-select-sm");
            builder.AddAttribute(2, "value", BindConverter.FormatValue(currentOperator));
            builder.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder(this, setOperator, currentOperator));
            // Tells the renderer that the onchange handler updates the value attribute. This keeps
            // the browser's selection and the rendered value in step when Blazor diffs the tree.
            builder.SetUpdatesAttributeName("value");
            foreach (var option in EnumExtensions.GetList(except))
            {
                builder.OpenElement(4, "option");
                builder.AddAttribute(5, "value", option);
                builder.AddContent(6, EnumExtensions.GetDisplayName(option));
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a small search input whose oninput callback fires on every keystroke, not on
        /// blur. The type is either "text" or "date".
        /// </summary>
        private static void AddSearchInput(RenderTreeBuilder builder, string type, object? value, EventCallback<ChangeEventArgs> onInput)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", type);
            builder.AddAttribute(2, "name", "Search");
            builder.AddAttribute(3, "class", "form-control form-control-sm");
            builder.AddAttribute(4, "value", value);
            builder.AddAttribute(5, "oninput", onInput);
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
        }

        /// <summary>
        /// Emits an operator select for the cell, then a FilterString over the field. The filter
        /// value lives in the FilterContext that the component supplies, and the input's binder
        /// writes each keystroke into it.
        /// </summary>
        private void AddStringFilterCell(RenderTreeBuilder builder, Expression<Func<SubsidiaryDto, object>> field, StringOperators fieldOperator, Action<StringOperators> setOperator)
        {
            builder.OpenElement(20, "td");
            AddOperatorSelect(builder, fieldOperator, setOperator, StringOperators.Any);
            builder.OpenComponent<FilterString<SubsidiaryDto>>(21);
            builder.AddAttribute(22, "Field", field);
            builder.AddAttribute(23, "Operator", fieldOperator);
            builder.AddAttribute(24, "ChildContent", (RenderFragment<FilterContext<string>>)(filterContext => input =>
                AddSearchInput(input, "text",
                    BindConverter.FormatValue(filterContext.FilterValue),
                    EventCallback.Factory.CreateBinder(this, (string? value) => filterContext.FilterValue = value, filterContext.FilterValue))));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Works like the string cell, but the binder parses the text input into int?, matching the
        /// FilterNumeric value type.
        /// </summary>
        private void AddDivisionCountFilterCell(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "td");
            AddOperatorSelect(builder, divisionCountOperator, value => divisionCountOperator = value, NumericOperators.Any);
            builder.OpenComponent<FilterNumeric<SubsidiaryDto, int?>>(21);
            builder.AddAttribute(22, "Field", (Expression<Func<SubsidiaryDto, object>>)(x => x.DivisionCount));
            builder.AddAttribute(23, "Operator", divisionCountOperator);
            builder.AddAttribute(24, "ChildContent", (RenderFragment<FilterContext<int?>>)(filterContext => input =>
                AddSearchInput(input, "text",
                    BindConverter.FormatValue(filterContext.FilterValue),
                    EventCallback.Factory.CreateBinder(this, (int? value) => filterContext.FilterValue = value, filterContext.FilterValue))));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Date inputs exchange values as yyyy-MM-dd. The same format and invariant culture are
        /// used for formatting and for parsing, so the value round-trips into DateOnly? whatever
        /// the user's culture.
        /// </summary>
        private void AddCreatedDateFilterCell(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "td");
            AddOperatorSelect(builder, createdDateTimeOperator, value => createdDateTimeOperator = value, DateTimeOperators.Any);
            builder.OpenComponent<FilterDatesTimes<SubsidiaryDto, DateOnly?>>(21);
            builder.AddAttribute(22, "Field", (Expression<Func<SubsidiaryDto, object>>)(x => x.AuditFieldsDto.CreatedDate));
            builder.AddAttribute(23, "Operator", createdDateTimeOperator);
            builder.AddAttribute(24, "ChildContent", (RenderFragment<FilterContext<DateOnly?>>)(filterContext => input =>
                AddSearchInput(input, "date",
                    BindConverter.FormatValue(filterContext.FilterValue, "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    EventCallback.Factory.CreateBinder(this, (DateOnly? value) => filterContext.FilterValue = value, filterContext.FilterValue, "yyyy-MM-dd", CultureInfo.InvariantCulture))));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Unlike the other cells, this select is built by hand so it can show All, Yes and No. Its
        /// value feeds the FilterBoolean component's Operator on the next render.
        /// </summary>
        private void AddActiveFilterCell(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "td");
            builder.OpenElement(21, "select");
            builder.AddAttribute(22, "class", "form-select form-select-sm");
            builder.AddAttribute(23, "value", BindConverter.FormatValue(activeOperator));
            builder.AddAttribute(24, "onchange", EventCallback.Factory.CreateBinder(this, (BooleanOperators? value) => activeOperator = value, activeOperator));
            builder.SetUpdatesAttributeName("value");
            builder.OpenElement(25, "option");
            // The All option carries BooleanOperators.Any.
            builder.AddAttribute(26, "value", BooleanOperators.Any);
            builder.AddContent(27, "All");
            builder.CloseElement();
            // Keeps only members whose underlying value is at or above IsTrue. IsTrue is labelled
            // "Yes" and every other member kept is labelled "No".
            foreach (var option in EnumExtensions.GetList(BooleanOperators.Any).Where(w => w >= BooleanOperators.IsTrue))
            {
                builder.OpenElement(28, "option");
                // Each option also gets a selected flag, so the current choice is marked on the
                // option as well as through the select's value.
                builder.AddAttribute(29, "selected", activeOperator == option);
                builder.AddAttribute(30, "value", option);
                builder.AddContent(31, option == BooleanOperators.IsTrue ? "Yes" : "No");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenComponent<FilterBoolean<SubsidiaryDto>>(32);
            builder.AddAttribute(33, "Field", (Expression<Func<SubsidiaryDto, object>>)(o => o.IsActive));
            builder.AddAttribute(34, "Operator", activeOperator);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Static because it reads only the item. The first cell links to the edit page, for
        /// example Id 42 gives /subsidiary/42.
        /// </summary>
        private static void BuildRow(RenderTreeBuilder builder, SubsidiaryDto item)
        {
            builder.OpenElement(0, "tr");
            builder.AddAttribute(1, "class", "align-middle");

            builder.OpenElement(2, "td");
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "btn btn-sm btn-link text-decoration-none");
            builder.AddAttribute(5, "href", $"/subsidiary/{item.Id}");
            builder.AddMarkupContent(6, "<span class=\"fa fa-edit\"></span> ");
            builder.AddContent(7, item.Name);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "td");
            builder.AddContent(9, item.SubsidiaryCode);
            builder.CloseElement();

            builder.OpenElement(10, "td");
            builder.AddAttribute(11, "class", "text-end");
            builder.AddContent(12, item.DivisionCount);
            builder.CloseElement();

            builder.OpenElement(13, "td");
            builder.AddAttribute(14, "class", "text-end");
            // Formatted with ToString(), so the cell follows the current culture, unlike the
            // filter's invariant yyyy-MM-dd.
            builder.AddContent(15, item.AuditFieldsDto.CreatedDate.ToString());
            builder.CloseElement();

            builder.OpenElement(16, "td");
            builder.AddContent(17, item.AuditFieldsDto.CreatedByName);
            builder.CloseElement();

            builder.OpenElement(18, "td");
            builder.AddAttribute(19, "class", "text-center");
            // The active flag is drawn by the IsActive component rather than as text.
            builder.OpenComponent<IsActive>(20);
            builder.AddAttribute(21, "Value", item.IsActive);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The repeater shows this row when it has no items to render. It spans the same six
        /// columns as the table.
        /// </summary>
        private static void BuildEmptyRow(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");
            builder.OpenElement(1, "td");
            builder.AddAttribute(2, "colspan", "6");
            builder.OpenComponent<EmptyDataRow>(3);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
