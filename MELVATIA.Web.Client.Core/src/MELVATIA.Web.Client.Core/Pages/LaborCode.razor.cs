/*
 * A Blazor page for viewing and editing one labor code record, with its markup built by hand in
 * BuildRenderTree. On initialization it fetches a page DTO for the route id and keeps the fetched
 * record as a baseline. It then edits a separate copy, made with SerializeJson then
 * DeserializeJson and bound to an EditContext. The dirty flag compares that working copy with the
 * baseline by Equals; it drives the unsaved-changes indicator and decides whether Save calls the
 * server. After a successful save, the returned record becomes the new baseline, and a fresh copy
 * and EditContext replace the old ones.
 */
using System.Linq.Expressions;
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Typeahead;
using MELVATIA.Common;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Model.SerializedObjects;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MELVATIA.Web.Client.Common;
using Blazored.Toast.Services;

namespace MELVATIA.Web.Client.Core.Pages;

#region Directives

// Both attributes apply, so the user must be authenticated and satisfy the LaborCodeView policy;
// the first route leaves CostCodeLookupId null, and the second fills it from an int segment.
[Authorize]
[Authorize(Policy = "LaborCodeView")]
[Route("/laborcode")]
[Route("/laborcode/{costcodelookupId:int}")]

#endregion
public class LaborCode : ComponentBase
{
    #region PageRoute

    /// <summary>
    /// Null when the page is reached through /laborcode; it is passed unchanged to
    /// GetLaborCodePage.
    /// </summary>
    [Parameter] public int? CostCodeLookupId { get; set; }

    #endregion

    [CascadingParameter]
    private BlazoredModalInstance BlazoredModal { get; set; }

    /// <summary>
    /// The DTO for this page.
    /// </summary>
    /// <value></value>
    private MELVATIA.Infrastructure.Dtos.Gateway.CostCodePageDto pageDto { get; set; }

    /// <summary>
    /// Built over dto, not dtoOriginal, so validation and field state track the working copy; it is
    /// replaced with a new instance after each successful save.
    /// </summary>
    EditContext? editContext;

    #region Initialization

    /// <summary>
    /// Baseline as last loaded or saved; it is never bound to an input, so edits only reach dto.
    /// </summary>
    CostCodeLookupDto dtoOriginal;

    /// <summary>
    /// Working copy that every input writes into; dataUpdated compares it against dtoOriginal.
    /// </summary>
    CostCodeLookupDto dto;

    #endregion

    /// <summary>
    ///  dataUpdated
    ///  Check to see if the values have been changed since page load.
    /// </summary>
    /// <value>(bool)</value>
    private bool dataUpdated => (dto?.Equals(dtoOriginal) == false);

    /// <summary>
    /// BindWrapper
    /// </summary>
    public IList<Wrapper<ASTM2CodeEnum>> BindWrapper {
        // Falls back to a new empty list when Data or ASTM2Codes is null; that fallback list is
        // not assigned back to dto.
        get {
            return
                dto.Data?.ASTM2Codes
                ?? new List<Wrapper<ASTM2CodeEnum>>();
        }
        set {
            // Stores a ToList copy of the incoming list and relies on dto.Data being non-null;
            // OnInitializedAsync sets Data on the baseline before the working copy is made.
            dto.Data.ASTM2Codes = value.ToList();
        }
    }


    /// <summary>
    /// ASTM2CodesList
    /// 
    /// This is used for the select dropdown
    /// </summary>
    /// <returns></returns>
    public List<SelectOptionDto<ASTM2CodeEnum>> ASTM2CodesList {
        get
        {
            // Recomputed on every access from the values GetList(0) returns, minus any value
            // already in BindWrapper, so a code that is already chosen is never offered again.
            return
                EnumExtensions.GetList<ASTM2CodeEnum>(0)
                .Where(w => !BindWrapper.Any(a => a.Value == w))
                .Select(sel => new SelectOptionDto<ASTM2CodeEnum>
                {
                    Text = sel.GetDisplayName(),
                    Value = sel
                })
                .ToList();
        }
    }

    /// <summary>
    /// ASTM2CodesBindConverter
    /// 
    /// This will return a Wrapper<ASTM2CodeEnum> instance so that this type can be
    /// bound to the current collection type.
    /// </summary>
    /// <param name="option"></param>
    /// <returns></returns>
    private Wrapper<ASTM2CodeEnum> ASTM2CodesBindConverter(SelectOptionDto<ASTM2CodeEnum> option)
    {
        // Only the enum value is kept; SelectedTemplate later rebuilds the display text with
        // GetDisplayName.
        return new Wrapper<ASTM2CodeEnum> {
            Value = option.Value
        };
    }

    /// <summary>
    /// SearchASTM2Codes
    /// </summary>
    private Task<IEnumerable<SelectOptionDto<ASTM2CodeEnum>>> SearchASTM2Codes(string searchText)
    {
        // With a null or empty search, every option not yet chosen is returned, so focusing the
        // dropdown lists them all.
        var items = ASTM2CodesList.AsEnumerable();

        if (!string.IsNullOrEmpty(searchText))
        {
            // Case-insensitive substring match on display text: a search of "ab" matches any text
            // containing "AB", "Ab" or "ab". ASTM2CodesList is evaluated again here.
            items = ASTM2CodesList.Where(w => w.Text.ToLower().Contains(searchText.ToLower()));
        }

        // The filtering is synchronous and is wrapped in a completed Task to fit the typeahead's
        // asynchronous SearchMethod signature.
        return Task.FromResult(items);
    }

    #region Rendering

    /// <summary>
    /// BuildRenderTree
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Labor Code")));
        builder.CloseComponent();

        // Until a page DTO is loaded, only the header and a busy indicator render, and the method
        // returns before touching dto or editContext, which are still null. If the client returned
        // null, the page stays in this state.
        if (pageDto is null)
        {
            builder.OpenComponent<MELVATIA.Web.Client.Common.Helpers.PageHeader>(3);
            builder.AddAttribute(4, "Name", "Labor Code");
            builder.CloseComponent();
            builder.OpenComponent<MELVATIA.Web.Client.Common.Helpers.BusyIndicator>(5);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<EditForm>(6);
        builder.AddAttribute(7, "EditContext", editContext);
        // Save runs only when the EditContext passes both validators registered just below.
        builder.AddAttribute(8, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        builder.AddAttribute(9, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            // Data-annotation and FluentValidation rules are both attached to the same
            // EditContext.
            form.OpenComponent<DataAnnotationsValidator>(10);
            form.CloseComponent();
            form.OpenComponent<FluentValidationValidator>(11);
            form.CloseComponent();

            #region Header

            form.OpenElement(12, "div");
            form.AddAttribute(13, "class", "row mb-2 position-sticky");

            form.OpenElement(14, "div");
            form.AddAttribute(15, "class", "col-sm-5");
            form.OpenComponent<MELVATIA.Web.Client.Common.Helpers.PageHeader>(16);
            form.AddAttribute(17, "Name", "Labor Code");
            form.CloseComponent();
            form.OpenComponent<ValidationSummary>(18);
            form.CloseComponent();
            form.CloseElement();

            form.OpenElement(19, "div");
            form.AddAttribute(20, "class", "col-sm-7");
            form.OpenElement(21, "div");
            form.AddAttribute(22, "class", "row g-2");

            form.OpenElement(23, "div");
            form.AddAttribute(24, "class", "col col-sm-auto align-content-center");
            form.OpenComponent<MELVATIA.Web.Client.Common.UnsavedChangesNotification.UnsavedChangesNotifcation>(25);
            // Re-evaluated on every render, so the indicator follows edits each time a
            // ValueChanged callback re-renders the page.
            form.AddAttribute(26, "Value", dataUpdated);
            form.CloseComponent();
            form.CloseElement();

            form.OpenElement(27, "div");
            form.AddAttribute(28, "class", "col col-sm text-sm-end");
            // The submit button, which triggers OnValidSubmit, is rendered only for users who
            // satisfy LaborCodeAddEditDelete; the back link renders for everyone.
            form.OpenComponent<AuthorizeView>(29);
            form.AddAttribute(30, "Policy", "LaborCodeAddEditDelete");
            form.AddAttribute(31, "ChildContent", (RenderFragment<AuthenticationState>)(AuthContext => buttons =>
                buttons.AddMarkupContent(32, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>")));
            form.CloseComponent();
            form.AddMarkupContent(33, "<a href=\"/laborcodes\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Labor Codes</a>");
            form.CloseElement();

            form.CloseElement();
            form.CloseElement();
            form.CloseElement();

            #endregion

            #region Body

            form.OpenElement(34, "div");
            form.AddAttribute(35, "class", "row");

            form.OpenElement(36, "div");
            form.AddAttribute(37, "class", "col-sm-6");

            form.OpenElement(38, "fieldset");
            // When IsLocked is set, this disables the code, name and ASTM controls. The fieldset
            // closes before the chart card and the active checkbox, so those two stay editable.
            form.AddAttribute(39, "disabled", dto.IsLocked);
            if (dto.IsLocked)
            {
                form.OpenComponent<MELVATIA.Web.Client.Common.Helpers.FlagText>(40);
                form.AddAttribute(41, "ChildContent", (RenderFragment)(flag =>
                    flag.AddContent(42, "Name and Labor Code Mapping can not be changed for this labor code.")));
                form.CloseComponent();
            }

            form.OpenComponent<MELVATIA.Web.Client.Common.FormControls.EditText>(43);
            form.AddAttribute(44, "IsRequired", true);
            form.AddAttribute(45, "LabelTextOverride", "Labor Code");
            // The label and metadata come from the CostCodeLookup property looked up by this name.
            form.AddAttribute(46, "PropertyInfo", PropertyReflections.GetCostCodeDtoProperty("Code"));
            form.AddAttribute(47, "ValidationFor", (Expression<Func<string>>)(() => dto.Code));
            form.AddAttribute(48, "Value", dto.Code);
            // Writes straight into dto; because the callback targets this page, the page
            // re-renders and dataUpdated is recomputed.
            form.AddAttribute(49, "ValueChanged", EventCallback.Factory.Create<string>(this, value => dto.Code = value));
            form.AddAttribute(50, "ValueExpression", (Expression<Func<string>>)(() => dto.Code));
            form.CloseComponent();

            form.OpenComponent<MELVATIA.Web.Client.Common.FormControls.EditText>(51);
            form.AddAttribute(52, "IsRequired", true);
            form.AddAttribute(53, "PropertyInfo", PropertyReflections.GetCostCodeDtoProperty("Name"));
            form.AddAttribute(54, "ValidationFor", (Expression<Func<string>>)(() => dto.Name));
            form.AddAttribute(55, "Value", dto.Name);
            form.AddAttribute(56, "ValueChanged", EventCallback.Factory.Create<string>(this, value => dto.Name = value));
            form.AddAttribute(57, "ValueExpression", (Expression<Func<string>>)(() => dto.Name));
            form.CloseComponent();

            form.OpenComponent<MELVATIA.Web.Client.Common.FormControls.EditGeneric<IList<Wrapper<ASTM2CodeEnum>>>>(58);
            form.AddAttribute(59, "LabelTextOverride", "ASTM – UNIFORMAT II Code");
            form.AddAttribute(60, "PropertyInfo", PropertyReflections.GetCostCodeDtoProperty("Data"));
            // Validation messages are looked up for the page's BindWrapper property rather than a
            // member of dto.
            form.AddAttribute(61, "ValidationFor", (Expression<Func<IList<Wrapper<ASTM2CodeEnum>>>>)(() => BindWrapper));
            form.AddAttribute(62, "IsRequired", true);
            form.AddAttribute(63, "ChildContent", (RenderFragment)(codes =>
            {
                codes.OpenComponent<BlazoredTypeahead<SelectOptionDto<ASTM2CodeEnum>, Wrapper<ASTM2CodeEnum>>>(64);
                // The limit equals the number of enum names, so the dropdown can list every code
                // at once.
                codes.AddAttribute(65, "MaximumSuggestions", Enum.GetNames(typeof(ASTM2CodeEnum)).Length);
                codes.AddAttribute(66, "SearchMethod", new Func<string, Task<IEnumerable<SelectOptionDto<ASTM2CodeEnum>>>>(SearchASTM2Codes));
                codes.AddAttribute(67, "Placeholder", "Search...");
                codes.AddAttribute(68, "ConvertMethod", new Func<SelectOptionDto<ASTM2CodeEnum>, Wrapper<ASTM2CodeEnum>>(ASTM2CodesBindConverter));
                codes.AddAttribute(69, "EnableDropDown", true);
                codes.AddAttribute(70, "ShowDropDownOnFocus", true);
                codes.AddAttribute(71, "Values", BindWrapper);
                // Adding or removing a selection goes through the BindWrapper setter, which
                // replaces dto.Data.ASTM2Codes with a copy of the new list.
                codes.AddAttribute(72, "ValuesChanged", EventCallback.Factory.Create<IList<Wrapper<ASTM2CodeEnum>>>(this, value => BindWrapper = value));
                codes.AddAttribute(73, "ValuesExpression", (Expression<Func<IList<Wrapper<ASTM2CodeEnum>>>>)(() => BindWrapper));
                codes.AddAttribute(74, "NotFoundTemplate", (RenderFragment<string>)(searchText => notFound =>
                    notFound.AddContent(75, "Nothing Found")));
                codes.AddAttribute(76, "SelectedTemplate", (RenderFragment<Wrapper<ASTM2CodeEnum>>)(selected => selectedItem =>
                    selectedItem.AddContent(77, selected.Value.GetDisplayName())));
                codes.AddAttribute(78, "ResultTemplate", (RenderFragment<SelectOptionDto<ASTM2CodeEnum>>)(resultDto => result =>
                    result.AddContent(79, resultDto.Text)));
                codes.CloseComponent();
            }));
            form.CloseComponent();

            form.CloseElement();

            form.OpenComponent<MELVATIA.Web.Client.Common.Helpers.Card>(80);
            form.AddAttribute(81, "Title", "Chart Configuration");
            form.AddAttribute(82, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MELVATIA.Web.Client.Common.Helpers.EditChartSettings>(83);
                card.AddAttribute(84, "Dto", dto.ChartSettings);
                card.AddAttribute(85, "IsProject", false);
                card.CloseComponent();
            }));
            form.CloseComponent();

            form.OpenComponent<MELVATIA.Web.Client.Common.FormControls.EditCheckbox>(86);
            form.AddAttribute(87, "PropertyInfo", PropertyReflections.GetCostCodeDtoProperty("IsActive"));
            form.AddAttribute(88, "Value", dto.IsActive);
            form.AddAttribute(89, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => dto.IsActive = value));
            form.AddAttribute(90, "ValueExpression", (Expression<Func<bool>>)(() => dto.IsActive));
            form.CloseComponent();

            form.CloseElement();

            form.OpenElement(91, "div");
            form.AddAttribute(92, "class", "col-sm-6");
            form.OpenComponent<MELVATIA.Web.Client.Common.Helpers.AuditFields>(93);
            form.AddAttribute(94, "Dto", dto.AuditFieldsDto);
            form.CloseComponent();
            form.CloseElement();

            form.CloseElement();

            #endregion
        }));
        builder.CloseComponent();
    }

    #endregion

    #region Loading

    [Inject]
    private IToastService toastService { get; set; }

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    /// <summary>
    /// OnInitializedAsync
    /// </summary> 
    protected override async Task OnInitializedAsync() {
        #region Load Page Records
        
        
        // Fetches the page DTO for the route id, which may be null for the id-less route.
        pageDto = await coreAuthorizedClient.GetLaborCodePage(CostCodeLookupId);
        if (pageDto is null) {
            #region Cancel

            // Leaving pageDto null keeps rendering on the busy indicator.
            return;

            #endregion
        }

        #endregion

        #region Set Dto Instance and Dto Working Instance

        dtoOriginal = pageDto.Dto;

        #region Initial Page Load

        // Always true here, because a null result returned above.
        if (pageDto != null)
        {
            // Gives the baseline a Data object with an empty code list before the copy is made, so
            // the copy starts equal to the baseline and BindWrapper has a list to write into.
            if (dtoOriginal.Data == null)
            {
                dtoOriginal.Data = new CostCodeLookupData()
                {
                    ASTM2Codes = new List<Wrapper<ASTM2CodeEnum>>()
                };
            }
            
            // A separate instance is required: if dto and dtoOriginal were the same object, edits
            // would change both, and dataUpdated could not report a change for Save to send.
            dto = dtoOriginal.SerializeJson().DeserializeJson<CostCodeLookupDto>();
            editContext = new(dto);
        }

        #endregion

        #endregion

    }

    #endregion

    /// <summary>
    /// Save
    /// 
    /// Save our primary CostCodeLookupDto and the SerializedData.
    /// </summary>
    private async Task Save()
    {
        // Captured before sending, so the server receives whether this record differs from the
        // baseline.
        dto.IsUpdated = dataUpdated;

        if (dto.IsUpdated)
        {
            var savedDto = await coreAuthorizedClient.SaveCostCode(dto);

            if (savedDto != null)
            {
                // The server's returned record becomes the new baseline, so later comparisons run
                // against the saved state.
                dtoOriginal = savedDto;

                toastService.ShowSuccess("Save Successful");

                // A fresh copy and EditContext make dataUpdated false again, which clears the
                // unsaved-changes indicator.
                dto = dtoOriginal.SerializeJson().DeserializeJson<CostCodeLookupDto>();
                editContext = new(dto);
            }
            else
            {
                // Both dto and dtoOriginal are left as they were, so the edits remain and can be
                // submitted again.
                toastService.ShowError("There was an error saving your labor code.  Please try again");
            }

        } else {
            // An unchanged form only shows an info toast and makes no server call.
            toastService.ShowInfo("No Changes Detected.");
        }
    }
}
