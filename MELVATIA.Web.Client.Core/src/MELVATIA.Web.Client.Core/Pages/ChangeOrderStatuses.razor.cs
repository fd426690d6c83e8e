
/*
 * Shows an authorized, paged and sortable table of change order status lookups, with one filter
 * row under the headers and an "Add New" link that only users passing the add policy see.
 * OnInitializedAsync loads the page DTO through the injected client and then fills the
 * string-operator dictionary; until the list arrives, BuildRenderTree shows only a busy indicator.
 * BuildTable puts together the header, filter, body and pager sections from the AddSortHeader,
 * filter-cell and BuildRow helpers. Operator dropdowns write their choice into fields on this
 * component, and the filter components read those fields again on the next render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using SmartishTable;
using SmartishTable.Filters;
using SmartishTable.Paging;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Threading.Tasks;
using System.Security.Claims;

namespace MELVATIA.Web.Client.Core.Pages
{
    /// <summary>
    /// Both attributes apply: the user must be authenticated and must also meet the
    /// ChangeLogStatusTypeView policy before the route resolves.
    /// </summary>
    [Authorize]
    [Authorize(Policy = "ChangeLogStatusTypeView")]
    [Route("/changeorderstatuses")]
    public class ChangeOrderStatuses : ComponentBase
    {
        /// <summary>
        /// The only data source here; OnInitializedAsync uses it once to fetch the whole page
        /// payload.
        /// </summary>
        [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }

        /// <summary>
        /// Stays null until OnInitializedAsync finishes its await, and the render code treats that
        /// as "still loading".
        /// </summary>
        private ChangeOrderStatusesPageDto pageDto;
        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it stays null until the
        /// table has rendered at least once.
        /// </summary>
        private Root<ChangeLogStatusTypeLookupDto> smartishTable;

        /// <summary>
        /// Property metadata for the DTO: AddSortHeader uses it to look up column labels, and
        /// OnInitializedAsync uses it to seed stringOperators.
        /// </summary>
        private List<PropertyInfo> dtoProperties = PropertyReflections.ChangeLogStatusTypeDtoProperties;
        private List<PropertyInfo> auditFieldsDtoProperties = PropertyReflections.AuditFieldsDtoProperties;

        /// <summary>
        /// Holds one operator per string property, keyed by property name. BuildTable indexes it
        /// with "Name" and "ChangeLogStatusTypeName", so both keys must exist or rendering throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, StringOperators> stringOperators;
        /// <summary>
        /// The created-by column keeps its operator in this field and not in the dictionary; it
        /// starts as default(StringOperators).
        /// </summary>
        private StringOperators createdByNameOperator;
        private DateTimeOperators createdDateTimeOperator = DateTimeOperators.DoesNotEqual;
        /// <summary>
        /// Nullable so the select binder can write back a null; True is the option preselected when
        /// the page first loads.
        /// </summary>
        private BooleanOperators? activeOperator = BooleanOperators.True;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Change Order Statuses")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mb-2");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-sm-6");
            builder.OpenComponent<PageHeader>(8);
            builder.AddAttribute(9, "Name", "Change Order Statuses");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\n    ");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-sm-6 text-sm-start text-md-end");
            // AuthorizeView renders its child content only for users who meet
            // ChangeLogStatusTypeAdd, so the Add link is hidden from everyone else.
            builder.OpenComponent<AuthorizeView>(13);
            builder.AddAttribute(14, "Policy", "ChangeLogStatusTypeAdd");
            // The authentication state passed in is not used; the fragment only emits a link to
            // the blank edit page.
            builder.AddAttribute(15, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => addButton =>
            {
                addButton.OpenElement(16, "a");
                addButton.AddAttribute(17, "class", "btn btn-primary");
                addButton.AddAttribute(18, "href", "/changeorderstatus");
                addButton.AddMarkupContent(19, "<i class=\"fas fa-plus\">&nbsp;</i> Add New");
                addButton.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The null-conditional covers both a missing DTO and a missing list. Returning early
            // also means BuildTable never runs before stringOperators has been filled.
            if (pageDto?.List == null)
            {
                builder.OpenComponent<BusyIndicator>(20);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "table-responsive");
            builder.OpenComponent<Root<ChangeLogStatusTypeLookupDto>>(23);
            builder.AddAttribute(24, "Items", pageDto.List);
            builder.AddAttribute(25, "ChildContent", (RenderFragment)BuildTable);
            // The capture runs when the Root component is created, which fills the smartishTable
            // field.
            builder.AddComponentReferenceCapture(26, reference => smartishTable = (Root<ChangeLogStatusTypeLookupDto>)reference);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// BuildTable runs as its own RenderFragment, so its sequence numbers start again at 0 and
        /// do not clash with those in BuildRenderTree.
        /// </summary>
        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "table");
            builder.AddAttribute(1, "class", "table table-condensed table-hover DCIstyled-table");

            builder.OpenElement(2, "thead");
            builder.OpenElement(3, "tr");
            // Only the Name header passes isDefault, so the table sorts by Name until the user
            // picks another column.
            AddSortHeader(builder, 4, o => o.Name, true, dtoProperties, "Name");
            builder.AddMarkupContent(5, "\n                        ");
            AddSortHeader(builder, 6, o => o.ChangeLogStatusTypeName, false, dtoProperties, "ChangeLogStatusTypeName");
            builder.AddMarkupContent(7, "\n                        ");
            AddSortHeader(builder, 8, o => o.AuditFieldsDto.CreatedDate, false, auditFieldsDtoProperties, "CreatedDate");
            builder.AddMarkupContent(9, "\n                        ");
            AddSortHeader(builder, 10, o => o.AuditFieldsDto.CreatedByName, false, auditFieldsDtoProperties, "CreatedByName");
            builder.AddMarkupContent(11, "\n                        ");
            AddSortHeader(builder, 12, o => o.IsActive, false, dtoProperties, "IsActive");
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n                    ");

            // The filter row has to follow the same five-column order as the header row above it.
            builder.OpenElement(14, "tr");
            // The current operator is read at render time, and the lambda stores a new choice back
            // under the same dictionary key.
            AddStringFilterCell(builder, 15, x => x.Name, stringOperators["Name"], value => stringOperators["Name"] = value);
            builder.AddMarkupContent(16, "\n                        ");
            AddStringFilterCell(builder, 17, x => x.ChangeLogStatusTypeName, stringOperators["ChangeLogStatusTypeName"], value => stringOperators["ChangeLogStatusTypeName"] = value);
            builder.AddMarkupContent(18, "\n                        ");
            AddCreatedDateFilterCell(builder, 19);
            builder.AddMarkupContent(20, "\n                        ");
            // Created-by reads and writes its dedicated field in place of a dictionary entry.
            AddStringFilterCell(builder, 21, x => x.AuditFieldsDto.CreatedByName, createdByNameOperator, value => createdByNameOperator = value);
            builder.AddMarkupContent(22, "\n                        ");
            AddActiveFilterCell(builder, 23);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(24, "\n                ");

            builder.OpenElement(25, "tbody");
            builder.OpenComponent<Repeater<ChangeLogStatusTypeLookupDto>>(26);
            // The Repeater calls BuildRow once for each item it shows; EmptyResultTemplate renders
            // in its place when nothing is left.
            builder.AddAttribute(27, "ChildContent", (RenderFragment<Repeater<ChangeLogStatusTypeLookupDto>.RepeaterContext>)BuildRow);
            builder.AddAttribute(28, "EmptyResultTemplate", (RenderFragment)(empty =>
            {
                empty.OpenElement(29, "tr");
                empty.OpenElement(30, "td");
                // A colspan of 5 matches the column count; adding a column means updating this
                // value and the footer's colspan too.
                empty.AddAttribute(31, "colspan", "5");
                empty.OpenComponent<EmptyDataRow>(32);
                empty.CloseComponent();
                empty.CloseElement();
                empty.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\n                ");

            builder.OpenElement(34, "tfoot");
            builder.OpenElement(35, "tr");
            builder.OpenElement(36, "td");
            builder.AddAttribute(37, "colspan", "5");
            builder.OpenComponent<Pagination>(38);
            builder.AddAttribute(39, "ChildContent", (RenderFragment<Paginator>)(pager => pagerBuilder =>
            {
                pagerBuilder.OpenComponent<SmartishTablePager>(40);
                pagerBuilder.AddAttribute(41, "Paginator", pager);
                pagerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Returns a deferred fragment for one item. The Name cell links to the edit route built
        /// from the item's lookup id.
        /// </summary>
        private RenderFragment BuildRow(Repeater<ChangeLogStatusTypeLookupDto>.RepeaterContext row) => builder =>
        {
            builder.OpenElement(0, "tr");
            builder.AddAttribute(1, "class", "align-middle");

            builder.OpenElement(2, "td");
            builder.OpenElement(3, "a");
            builder.AddAttribute(4, "class", "btn btn-link btn-sm");
            builder.AddAttribute(5, "href", $"/changeorderstatus/{row.Item.ChangeLogStatusTypeLookupId}");
            builder.AddMarkupContent(6, "<span class=\"fa fa-edit\"></span>\n                                        ");
            builder.AddContent(7, row.Item.Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\n                                ");

            builder.OpenElement(9, "td");
            builder.AddContent(10, row.Item.ChangeLogStatusTypeName);
            builder.CloseElement();
            builder.AddMarkupContent(11, "\n                                ");

            builder.OpenElement(12, "td");
            builder.AddAttribute(13, "class", "text-end");
            // ToString() with no format uses the current culture's default date/time text.
            builder.AddContent(14, row.Item.AuditFieldsDto.CreatedDate.ToString());
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n                                ");

            builder.OpenElement(16, "td");
            builder.AddContent(17, row.Item.AuditFieldsDto.CreatedByName);
            builder.CloseElement();
            builder.AddMarkupContent(18, "\n                                ");

            builder.OpenElement(19, "td");
            builder.AddAttribute(20, "class", "text-center");
            builder.OpenComponent<IsActive>(21);
            builder.AddAttribute(22, "Value", row.Item.IsActive);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        };

        /// <summary>
        /// OpenRegion(sequence) gives every header its own numbering scope, so the inner numbers 0
        /// to 5 can repeat across the five calls (at sequences 4, 6, 8, 10 and 12) without
        /// colliding. The Default attribute is added only when isDefault is true, and the label
        /// comes from the supplied property list.
        /// </summary>
        private void AddSortHeader(RenderTreeBuilder builder, int sequence, Expression<Func<ChangeLogStatusTypeLookupDto, object>> field, bool isDefault, List<PropertyInfo> properties, string propertyName)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Sort<ChangeLogStatusTypeLookupDto>>(0);
            builder.AddAttribute(1, "Field", field);
            if (isDefault)
            {
                builder.AddAttribute(2, "Default", true);
            }
            builder.AddAttribute(3, "class", "canSelect");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(label => label.AddContent(5, PropertyReflections.GetLabelName(properties, propertyName, false))));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a dropdown for any operator enum. The select shows the current value, and on
        /// change the binder converts the chosen option back to TOperator and passes it to
        /// setValue. This method opens no region itself, so callers wrap it in OpenRegion.
        /// </summary>
        private void AddOperatorSelect<TOperator>(RenderTreeBuilder builder, TOperator value, Action<TOperator> setValue, TOperator except)
            where TOperator : struct, Enum
        {
            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "class", "form-select form-select-sm");
            builder.AddAttribute(2, "value", BindConverter.FormatValue<TOperator>(value));
            builder.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder<TOperator>(this, setValue, value));
            // Tells the renderer that the binder updates the "value" attribute, which keeps the
            // DOM value and the re-rendered value in step.
            builder.SetUpdatesAttributeName("value");
            // Lists the members GetList returns for the enum with the `except` member left out;
            // callers pass None there.
            foreach (TOperator option in EnumExtensions.GetList<TOperator>(except))
            {
                builder.OpenElement(4, "option");
                builder.AddAttribute(5, "value", option);
                builder.AddContent(6, EnumExtensions.GetDisplayName(option));
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// The operator value is captured when the cell renders. A change in the select calls
        /// setOperator through an EventCallback, which re-renders this component, so FilterString
        /// then receives the new Operator.
        /// </summary>
        private void AddStringFilterCell(RenderTreeBuilder builder, int sequence, Expression<Func<ChangeLogStatusTypeLookupDto, object>> field, StringOperators operatorValue, Action<StringOperators> setOperator)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.OpenRegion(1);
            // The region at 1 isolates the select's own sequence numbers from those of the
            // FilterString component that follows.
            AddOperatorSelect(builder, operatorValue, setOperator, StringOperators.None);
            builder.CloseRegion();
            builder.AddMarkupContent(2, "\n                            ");
            builder.OpenComponent<FilterString<ChangeLogStatusTypeLookupDto>>(3);
            builder.AddAttribute(4, "Field", field);
            builder.AddAttribute(5, "Operator", operatorValue);
            builder.AddAttribute(6, "ChildContent", (RenderFragment<FilterContext<string>>)(filterContext => input =>
            {
                input.OpenElement(7, "input");
                input.AddAttribute(8, "type", "text");
                input.AddAttribute(9, "name", "Search");
                input.AddAttribute(10, "class", "form-control form-control-sm");
                input.AddAttribute(11, "value", BindConverter.FormatValue(filterContext.FilterValue));
                // Binding on oninput rather than onchange updates FilterValue on every keystroke,
                // so the filter reacts while the user types.
                input.AddAttribute(12, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => filterContext.FilterValue = value, filterContext.FilterValue));
                input.SetUpdatesAttributeName("value");
                input.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Like AddStringFilterCell, but the field is fixed to CreatedDate and the operator comes
        /// from createdDateTimeOperator.
        /// </summary>
        private void AddCreatedDateFilterCell(RenderTreeBuilder builder, int sequence)
        {
            Expression<Func<ChangeLogStatusTypeLookupDto, object>> createdDateField = x => x.AuditFieldsDto.CreatedDate;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.OpenRegion(1);
            AddOperatorSelect(builder, createdDateTimeOperator, value => createdDateTimeOperator = value, DateTimeOperators.None);
            builder.CloseRegion();
            builder.AddMarkupContent(2, "\n                            ");
            // The filter value is a DateOnly?, so the date input can hold a date or be empty.
            builder.OpenComponent<FilterDatesTimes<ChangeLogStatusTypeLookupDto, DateOnly?>>(3);
            builder.AddAttribute(4, "Field", createdDateField);
            builder.AddAttribute(5, "Operator", createdDateTimeOperator);
            builder.AddAttribute(6, "ChildContent", (RenderFragment<FilterContext<DateOnly?>>)(filterContext => input =>
            {
                input.OpenElement(7, "input");
                input.AddAttribute(8, "type", "date");
                input.AddAttribute(9, "name", "Search");
                input.AddAttribute(10, "class", "form-control form-control-sm");
                // yyyy-MM-dd with the invariant culture is the value format an HTML date input
                // uses; the binder on the next line parses with the same format, so the value
                // round-trips.
                input.AddAttribute(11, "value", BindConverter.FormatValue(filterContext.FilterValue, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                input.AddAttribute(12, "oninput", EventCallback.Factory.CreateBinder(this, (DateOnly? value) => filterContext.FilterValue = value, filterContext.FilterValue, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                input.SetUpdatesAttributeName("value");
                input.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The Active dropdown is built by hand rather than through AddOperatorSelect, so it can
        /// show the labels All, Yes and No and bind a nullable operator.
        /// </summary>
        private void AddActiveFilterCell(RenderTreeBuilder builder, int sequence)
        {
            Expression<Func<ChangeLogStatusTypeLookupDto, object>> activeField = o => o.IsActive;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "td");
            builder.OpenElement(1, "select");
            builder.AddAttribute(2, "class", "form-select form-select-sm");
            builder.AddAttribute(3, "value", BindConverter.FormatValue<BooleanOperators?>(activeOperator));
            builder.AddAttribute(4, "onchange", EventCallback.Factory.CreateBinder<BooleanOperators?>(this, value => activeOperator = value, activeOperator));
            builder.SetUpdatesAttributeName("value");

            builder.OpenElement(5, "option");
            // The Both member appears first, labelled "All".
            builder.AddAttribute(6, "value", BooleanOperators.Both);
            builder.AddContent(7, "All");
            builder.CloseElement();

            // Both is excluded, and only members ordered at or after True are kept; each is
            // labelled "Yes" if it is True and "No" otherwise.
            foreach (BooleanOperators choice in EnumExtensions.GetList<BooleanOperators>(BooleanOperators.Both).Where(o => o >= BooleanOperators.True))
            {
                builder.OpenElement(8, "option");
                // Marks the option matching activeOperator, so the initial True value shows as
                // selected on first render.
                builder.AddAttribute(9, "selected", activeOperator == choice);
                builder.AddAttribute(10, "value", choice);
                builder.AddContent(11, choice == BooleanOperators.True ? "Yes" : "No");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(12, "\n                            ");

            builder.OpenComponent<FilterBoolean<ChangeLogStatusTypeLookupDto>>(13);
            builder.AddAttribute(14, "Field", activeField);
            // FilterBoolean gets whatever operator is current when this render runs; a change in
            // the dropdown re-renders and passes the new value.
            builder.AddAttribute(15, "Operator", activeOperator);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            // Blazor renders once when this await yields, showing the busy indicator because
            // pageDto is still null.
            pageDto = await coreAuthorizedClient.GetChangeOrderStatusesPage();

            // This runs in the same continuation as the assignment above and before the method's
            // task completes, so the dictionary is already filled when the render that shows the
            // table happens.
            stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties);
        }
    }
}
