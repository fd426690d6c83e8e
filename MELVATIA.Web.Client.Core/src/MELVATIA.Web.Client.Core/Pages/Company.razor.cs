/*
 * Loads one company record, shows it in an edit form and saves the edits back to the server.
 * OnInitializedAsync reads the signed-in user's claims and fetches a page DTO holding the company
 * plus country and governing-district lookup lists. It then deep-copies the company so that Dto
 * can be edited while DtoOriginal stays as the baseline. dataUpdated compares the two; that result
 * drives the unsaved-changes badge and decides whether Save calls the server. Country changes go
 * through the CountryId property, which clears the district and refreshes countryDto; countryDto
 * decides whether the district and postal-code fields render.
 */
using Blazored.Toast.Services;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Common.FormControls;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace MELVATIA.Web.Client.Core.Pages;

/// <summary>
/// Both attributes are applied to the route. The int? constraint makes the id optional, so
/// "/company" alone reaches the page with CompanyId null, and that null is passed unchanged to
/// GetCompanyPage.
/// </summary>
[Authorize]
[Authorize(Policy = "CompanyView")]
[Route("/company/{CompanyId:int?}")]
public class Company : ComponentBase
{
    #region Methods

    /// <summary>
    /// The render tree is written by hand. Sequence numbers are fixed per call site so the diff can
    /// match frames across renders. Calls inside loops reuse one number per iteration. When adding
    /// markup, pick numbers that no other call site in this method uses.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Company")));
        builder.CloseComponent();

        // Dto stays null until OnInitializedAsync has finished copying the loaded company. It also
        // stays null if the page DTO or its CompanyDto comes back null, and then only the header
        // and busy indicator are ever shown. This early return also keeps the form from reading
        // userInfo before it is assigned.
        if (Dto is null)
        {
            builder.OpenComponent<PageHeader>(3);
            builder.AddAttribute(4, "Name", "Company");
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\n    ");
            builder.OpenComponent<BusyIndicator>(6);
            builder.CloseComponent();
            return;
        }

        // The form runs on editContext, which wraps the current Dto. Save runs only through
        // OnValidSubmit, that is, after the DataAnnotationsValidator below finds no errors.
        // Whenever Dto is replaced, editContext must be rebuilt over the new object, as Save does.
        builder.OpenComponent<EditForm>(7);
        builder.AddAttribute(8, "EditContext", editContext);
        builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<DataAnnotationsValidator>(11);
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(12, "\n        ");
            formBuilder.OpenElement(13, "div");
            formBuilder.AddAttribute(14, "class", "row mb-2 position-sticky");
            formBuilder.OpenElement(15, "div");
            formBuilder.AddAttribute(16, "class", "col-sm-5");
            formBuilder.OpenComponent<PageHeader>(17);
            formBuilder.AddAttribute(18, "Name", "Company");
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(19, "\n                ");
            formBuilder.OpenComponent<ValidationSummary>(20);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(21, "\n            ");
            formBuilder.OpenElement(22, "div");
            formBuilder.AddAttribute(23, "class", "col-sm-7");
            formBuilder.OpenElement(24, "div");
            formBuilder.AddAttribute(25, "class", "row g-2");
            formBuilder.OpenElement(26, "div");
            formBuilder.AddAttribute(27, "class", "col col-sm-auto align-content-center");
            // dataUpdated is evaluated on every render, so the badge reflects the live comparison
            // between Dto and DtoOriginal after each field change.
            formBuilder.OpenComponent<UnsavedChangesNotifcation>(28);
            formBuilder.AddAttribute(29, "Value", dataUpdated);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(30, "\n                    ");
            formBuilder.OpenElement(31, "div");
            formBuilder.AddAttribute(32, "class", "col col-sm text-sm-end");
            // The Save button renders only for users who satisfy the CompanyEdit policy; the back
            // link below needs CompanyAdd instead.
            formBuilder.OpenComponent<AuthorizeView>(33);
            formBuilder.AddAttribute(34, "Policy", "CompanyEdit");
            formBuilder.AddAttribute(35, "ChildContent", (RenderFragment<AuthenticationState>)(authState => authBuilder =>
            {
                authBuilder.AddMarkupContent(36, "<button type=\"submit\" class=\"btn btn-primary\" accesskey=\"S\"><i class=\"fa-fw fa-solid fa-save\"></i> Save</button>");
            }));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(37, "\n                        ");
            formBuilder.OpenComponent<AuthorizeView>(38);
            formBuilder.AddAttribute(39, "Policy", "CompanyAdd");
            formBuilder.AddAttribute(40, "ChildContent", (RenderFragment<AuthenticationState>)(authState => authBuilder =>
            {
                authBuilder.AddMarkupContent(41, "<a href=\"/companies\" class=\"btn btn-warning\" accesskey=\"C\"><i class=\"fa-solid fa-circle-arrow-left\"></i> Back To Companies</a>");
            }));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(42, "\n\n        ");

            formBuilder.OpenElement(43, "fieldset");
            // For view-only users the whole fieldset is disabled, which makes the browser disable
            // every native input inside it. A false value leaves the attribute out of the rendered
            // element.
            formBuilder.AddAttribute(44, "disabled", userInfo.UserPolicies.CompanyViewOnly);
            formBuilder.OpenComponent<SectionHeader>(45);
            formBuilder.AddAttribute(46, "Name", "General Information");
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(47, "\n            ");
            formBuilder.OpenElement(48, "div");
            formBuilder.AddAttribute(49, "class", "row");
            formBuilder.OpenElement(50, "div");
            formBuilder.AddAttribute(51, "class", "col-sm-3 align-content-center text-center my-auto");
            formBuilder.OpenElement(52, "div");
            formBuilder.AddAttribute(53, "class", "vstack gap-1 my-1");
            formBuilder.AddMarkupContent(54, "<h5>Logo</h5>");
            // Logo holds either the stored value or the PNG data URL that LoadFile builds, so it
            // can be used directly as the image src.
            if (!string.IsNullOrEmpty(Dto?.Logo))
            {
                formBuilder.OpenElement(55, "img");
                formBuilder.AddAttribute(56, "src", Dto.Logo);
                formBuilder.AddAttribute(57, "class", "img-fluid");
                formBuilder.AddAttribute(58, "alt", "Logo");
                formBuilder.CloseElement();
            }
            // The button shows while either copy has a logo. Its icon is an undo arrow when the
            // current logo differs from the original, and a trash can when they match. Example:
            // original "A", current "A" shows trash; a click sets null, so the values now differ
            // and the arrow shows; a second click restores "A".
            if (!string.IsNullOrEmpty(Dto?.Logo) || !string.IsNullOrEmpty(DtoOriginal?.Logo))
            {
                formBuilder.OpenElement(59, "div");
                formBuilder.AddAttribute(60, "class");
                formBuilder.OpenElement(61, "button");
                formBuilder.AddAttribute(62, "type", "button");
                formBuilder.AddAttribute(63, "class", "btn btn-sm btn-danger");
                formBuilder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RemoveImage));
                formBuilder.OpenElement(65, "i");
                formBuilder.AddAttribute(66, "class", "fa-fw fa-solid " + (Dto?.Logo != DtoOriginal?.Logo ? "fa-rotate-left" : "fa-trash"));
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }
            formBuilder.OpenElement(67, "div");
            // Choosing a file calls LoadFile, which replaces Dto.Logo with the converted image.
            formBuilder.OpenComponent<InputFile>(68);
            formBuilder.AddAttribute(69, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, LoadFile));
            formBuilder.AddAttribute(70, "class", "form-control");
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(71, "\n                ");
            formBuilder.OpenElement(72, "div");
            formBuilder.AddAttribute(73, "class", "col-sm-6");
            formBuilder.OpenComponent<EditText>(74);
            // The property name is a plain string, so renaming the DTO property will not be
            // flagged by the compiler here; the string has to be updated by hand.
            formBuilder.AddAttribute(75, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("Name"));
            formBuilder.AddAttribute(76, "ValidationFor", (Expression<Func<string>>)(() => Dto.Name));
            // Value, ValueChanged and ValueExpression together form the usual two-way binding.
            // ValueChanged writes straight into Dto, so dataUpdated changes as soon as the control
            // reports a new value.
            formBuilder.AddAttribute(77, "Value", Dto.Name);
            formBuilder.AddAttribute(78, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.Name = value));
            formBuilder.AddAttribute(79, "ValueExpression", (Expression<Func<string>>)(() => Dto.Name));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(80, "\n                    ");
            formBuilder.OpenComponent<EditPhone>(81);
            formBuilder.AddAttribute(82, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("Phone"));
            formBuilder.AddAttribute(83, "ValidationFor", (Expression<Func<string>>)(() => Dto.Phone));
            formBuilder.AddAttribute(84, "Value", Dto.Phone);
            formBuilder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.Phone = value));
            formBuilder.AddAttribute(86, "ValueExpression", (Expression<Func<string>>)(() => Dto.Phone));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(87, "\n                    ");
            formBuilder.OpenComponent<EditText>(88);
            formBuilder.AddAttribute(89, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("Website"));
            formBuilder.AddAttribute(90, "ValidationFor", (Expression<Func<string>>)(() => Dto.Website));
            formBuilder.AddAttribute(91, "Value", Dto.Website);
            formBuilder.AddAttribute(92, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.Website = value));
            formBuilder.AddAttribute(93, "ValueExpression", (Expression<Func<string>>)(() => Dto.Website));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(94, "\n                    ");
            // Only users passing the CompanyAdd policy see the active flag; for everyone else the
            // stored value is kept unchanged.
            formBuilder.OpenComponent<AuthorizeView>(95);
            formBuilder.AddAttribute(96, "Policy", "CompanyAdd");
            formBuilder.AddAttribute(97, "ChildContent", (RenderFragment<AuthenticationState>)(authState => authBuilder =>
            {
                authBuilder.OpenComponent<EditCheckbox>(98);
                authBuilder.AddAttribute(99, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("IsActive"));
                authBuilder.AddAttribute(100, "Value", Dto.IsActive);
                authBuilder.AddAttribute(101, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Dto.IsActive = value));
                authBuilder.AddAttribute(102, "ValueExpression", (Expression<Func<bool>>)(() => Dto.IsActive));
                authBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(103, "\n                ");
            formBuilder.OpenElement(104, "div");
            formBuilder.AddAttribute(105, "class", "col-sm-3");
            formBuilder.OpenComponent<AuditFields>(106);
            // The audit block receives the nested audit DTO of the working copy.
            formBuilder.AddAttribute(107, "Dto", Dto.AuditFieldsDto);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(108, "\n            ");

            formBuilder.OpenComponent<SectionHeader>(109);
            formBuilder.AddAttribute(110, "Name", "Address");
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(111, "\n            ");
            formBuilder.OpenElement(112, "div");
            formBuilder.AddAttribute(113, "class", "row");
            formBuilder.OpenElement(114, "div");
            formBuilder.AddAttribute(115, "class", "col-sm-6");
            // The select binds through the CountryId property rather than Dto.CountryId, so a new
            // choice also clears the district and refreshes countryDto. ValidationFor still points
            // at Dto.CountryId so that validation messages attach to the DTO field.
            formBuilder.OpenComponent<EditSelect<int?>>(116);
            formBuilder.AddAttribute(117, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("CountryId"));
            formBuilder.AddAttribute(118, "ValidationFor", (Expression<Func<int?>>)(() => Dto.CountryId));
            formBuilder.AddAttribute(119, "Value", CountryId);
            formBuilder.AddAttribute(120, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => CountryId = value));
            formBuilder.AddAttribute(121, "ValueExpression", (Expression<Func<int?>>)(() => CountryId));
            formBuilder.AddAttribute(122, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                // The blank first option lets the select show an unselected state.
                optionBuilder.AddMarkupContent(123, "<option value>Select...</option>");
                // PageDto.Countries is enumerated without a null check here, so it must be
                // non-null once Dto has been set.
                foreach (var country in PageDto.Countries)
                {
                    optionBuilder.OpenElement(124, "option");
                    // The option whose id matches the stored country is marked selected; for the
                    // others the false value drops the attribute.
                    optionBuilder.AddAttribute(125, "selected", Dto.CountryId == country.CountryId);
                    optionBuilder.AddAttribute(126, "value", country.CountryId);
                    optionBuilder.AddContent(127, country.Name);
                    optionBuilder.CloseElement();
                }
            }));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(128, "\n                    ");
            formBuilder.OpenComponent<EditText>(129);
            formBuilder.AddAttribute(130, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("Address"));
            formBuilder.AddAttribute(131, "ValidationFor", (Expression<Func<string>>)(() => Dto.Address));
            formBuilder.AddAttribute(132, "Value", Dto.Address);
            formBuilder.AddAttribute(133, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.Address = value));
            formBuilder.AddAttribute(134, "ValueExpression", (Expression<Func<string>>)(() => Dto.Address));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(135, "\n                    ");
            formBuilder.OpenComponent<EditText>(136);
            formBuilder.AddAttribute(137, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("Address2"));
            formBuilder.AddAttribute(138, "ValidationFor", (Expression<Func<string>>)(() => Dto.Address2));
            formBuilder.AddAttribute(139, "Value", Dto.Address2);
            formBuilder.AddAttribute(140, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.Address2 = value));
            formBuilder.AddAttribute(141, "ValueExpression", (Expression<Func<string>>)(() => Dto.Address2));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(142, "\n                ");
            formBuilder.OpenElement(143, "div");
            formBuilder.AddAttribute(144, "class", "col-sm-6");
            formBuilder.OpenComponent<EditText>(145);
            formBuilder.AddAttribute(146, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("City"));
            formBuilder.AddAttribute(147, "ValidationFor", (Expression<Func<string>>)(() => Dto.City));
            formBuilder.AddAttribute(148, "Value", Dto.City);
            formBuilder.AddAttribute(149, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.City = value));
            formBuilder.AddAttribute(150, "ValueExpression", (Expression<Func<string>>)(() => Dto.City));
            formBuilder.CloseComponent();
            // The district select appears only when the current country has a non-blank
            // GoverningDistrictName, and that name becomes the field's label.
            if (!string.IsNullOrWhiteSpace(countryDto?.GoverningDistrictName))
            {
                formBuilder.OpenComponent<EditSelect<int?>>(151);
                formBuilder.AddAttribute(152, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("GoverningDistrictId"));
                formBuilder.AddAttribute(153, "LabelTextOverride", countryDto?.GoverningDistrictName);
                formBuilder.AddAttribute(154, "ValidationFor", (Expression<Func<int?>>)(() => Dto.GoverningDistrictId));
                formBuilder.AddAttribute(155, "Value", Dto.GoverningDistrictId);
                formBuilder.AddAttribute(156, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Dto.GoverningDistrictId = value));
                formBuilder.AddAttribute(157, "ValueExpression", (Expression<Func<int?>>)(() => Dto.GoverningDistrictId));
                formBuilder.AddAttribute(158, "ChildContent", (RenderFragment)(optionBuilder =>
                {
                    optionBuilder.AddMarkupContent(159, "<option value>Select...</option>");
                    // Only districts of the currently bound country are listed. After a country
                    // change, the setter has already nulled GoverningDistrictId, so no option is
                    // preselected.
                    foreach (var district in PageDto.GoverningDistricts.Where(w => w.CountryId == CountryId))
                    {
                        optionBuilder.OpenElement(160, "option");
                        optionBuilder.AddAttribute(161, "selected", Dto.GoverningDistrictId == district.GoverningDistrictId);
                        optionBuilder.AddAttribute(162, "value", district.GoverningDistrictId);
                        optionBuilder.AddContent(163, district.Name);
                        optionBuilder.CloseElement();
                    }
                }));
                formBuilder.CloseComponent();
            }
            // The postal-code field appears only when the country has a mask, and that mask is
            // passed to the input. This check is only against null, unlike the blank-name check
            // for districts, so an empty mask still renders the field.
            if (countryDto?.PostalCodeMask != null)
            {
                formBuilder.OpenComponent<EditInputmask>(164);
                formBuilder.AddAttribute(165, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("ZipCode"));
                formBuilder.AddAttribute(166, "Inputmask", countryDto.PostalCodeMask);
                formBuilder.AddAttribute(167, "ValidationFor", (Expression<Func<string>>)(() => Dto.ZipCode));
                formBuilder.AddAttribute(168, "Value", Dto.ZipCode);
                formBuilder.AddAttribute(169, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Dto.ZipCode = value));
                formBuilder.AddAttribute(170, "ValueExpression", (Expression<Func<string>>)(() => Dto.ZipCode));
                formBuilder.CloseComponent();
            }
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(171, "\n\n        ");

            formBuilder.OpenComponent<SectionHeader>(172);
            formBuilder.AddAttribute(173, "Name", "Administration");
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(174, "\n        ");
            formBuilder.OpenElement(175, "div");
            formBuilder.AddAttribute(176, "class", "row");
            formBuilder.OpenElement(177, "div");
            formBuilder.AddAttribute(178, "class", "col-sm-6");
            // The three limits and the proposal-type choice are visible only to users passing
            // CompanyAdd.
            formBuilder.OpenComponent<AuthorizeView>(179);
            formBuilder.AddAttribute(180, "Policy", "CompanyAdd");
            formBuilder.AddAttribute(181, "ChildContent", (RenderFragment<AuthenticationState>)(authState => authBuilder =>
            {
                authBuilder.OpenComponent<EditNumber<int>>(182);
                authBuilder.AddAttribute(183, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("MaxNumberOfUsers"));
                authBuilder.AddAttribute(184, "ValidationFor", (Expression<Func<int>>)(() => Dto.MaxNumberOfUsers));
                authBuilder.AddAttribute(185, "Value", Dto.MaxNumberOfUsers);
                authBuilder.AddAttribute(186, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Dto.MaxNumberOfUsers = value));
                authBuilder.AddAttribute(187, "ValueExpression", (Expression<Func<int>>)(() => Dto.MaxNumberOfUsers));
                authBuilder.CloseComponent();
                authBuilder.AddMarkupContent(188, "\n                    ");
                authBuilder.OpenComponent<EditNumber<int>>(189);
                authBuilder.AddAttribute(190, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("MaxNumberOfSubsidiaries"));
                authBuilder.AddAttribute(191, "ValidationFor", (Expression<Func<int>>)(() => Dto.MaxNumberOfSubsidiaries));
                authBuilder.AddAttribute(192, "Value", Dto.MaxNumberOfSubsidiaries);
                authBuilder.AddAttribute(193, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Dto.MaxNumberOfSubsidiaries = value));
                authBuilder.AddAttribute(194, "ValueExpression", (Expression<Func<int>>)(() => Dto.MaxNumberOfSubsidiaries));
                authBuilder.CloseComponent();
                authBuilder.AddMarkupContent(195, "\n                    ");
                authBuilder.OpenComponent<EditNumber<int>>(196);
                authBuilder.AddAttribute(197, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("MaxNumberOfDivisions"));
                authBuilder.AddAttribute(198, "ValidationFor", (Expression<Func<int>>)(() => Dto.MaxNumberOfDivisions));
                authBuilder.AddAttribute(199, "Value", Dto.MaxNumberOfDivisions);
                authBuilder.AddAttribute(200, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Dto.MaxNumberOfDivisions = value));
                authBuilder.AddAttribute(201, "ValueExpression", (Expression<Func<int>>)(() => Dto.MaxNumberOfDivisions));
                authBuilder.CloseComponent();
                authBuilder.AddMarkupContent(202, "\n                    ");
                // This radio group and the ones below bind into Dto.CompanySettingsDataObj, which
                // must be non-null whenever the form renders.
                authBuilder.OpenComponent<EditRadioGroup<MultipleProposalTypeEnum>>(203);
                authBuilder.AddAttribute(204, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("MultipleProposalTypeId"));
                authBuilder.AddAttribute(205, "ValidationFor", (Expression<Func<MultipleProposalTypeEnum>>)(() => Dto.CompanySettingsDataObj.MultipleProposalTypeId));
                authBuilder.AddAttribute(206, "Value", Dto.CompanySettingsDataObj.MultipleProposalTypeId);
                authBuilder.AddAttribute(207, "ValueChanged", EventCallback.Factory.Create<MultipleProposalTypeEnum>(this, value => Dto.CompanySettingsDataObj.MultipleProposalTypeId = value));
                authBuilder.AddAttribute(208, "ValueExpression", (Expression<Func<MultipleProposalTypeEnum>>)(() => Dto.CompanySettingsDataObj.MultipleProposalTypeId));
                authBuilder.AddAttribute(209, "ChildContent", (RenderFragment)(radioBuilder =>
                {
                    radioBuilder.OpenElement(210, "div");
                    radioBuilder.AddAttribute(211, "class", "row");
                    radioBuilder.OpenElement(212, "div");
                    radioBuilder.AddAttribute(213, "class", "col-lg-6 ");
                    radioBuilder.OpenElement(214, "label");
                    radioBuilder.AddAttribute(215, "class", "form-check-label");
                    // Each InputRadio carries one enum value. The enclosing group marks the radio
                    // whose value equals the bound property, and writes that value back when the
                    // radio is picked.
                    radioBuilder.OpenComponent<InputRadio<MultipleProposalTypeEnum>>(216);
                    radioBuilder.AddAttribute(217, "Value", MultipleProposalTypeEnum.Separate);
                    radioBuilder.AddAttribute(218, "class", "form-check-input");
                    radioBuilder.CloseComponent();
                    radioBuilder.AddContent(219, " ");
                    // Labels come from EnumExtensions.GetDisplayName, so the visible text follows
                    // that helper's result for each enum member.
                    radioBuilder.AddContent(220, EnumExtensions.GetDisplayName(MultipleProposalTypeEnum.Separate));
                    radioBuilder.CloseElement();
                    radioBuilder.CloseElement();
                    radioBuilder.AddMarkupContent(221, "\n                            ");
                    radioBuilder.OpenElement(222, "div");
                    radioBuilder.AddAttribute(223, "class", "col-lg-6");
                    radioBuilder.OpenElement(224, "label");
                    radioBuilder.AddAttribute(225, "class", "form-check-label");
                    radioBuilder.OpenComponent<InputRadio<MultipleProposalTypeEnum>>(226);
                    radioBuilder.AddAttribute(227, "Value", MultipleProposalTypeEnum.Combined);
                    radioBuilder.AddAttribute(228, "class", "form-check-input");
                    radioBuilder.CloseComponent();
                    radioBuilder.AddContent(229, " ");
                    radioBuilder.AddContent(230, EnumExtensions.GetDisplayName(MultipleProposalTypeEnum.Combined));
                    radioBuilder.CloseElement();
                    radioBuilder.CloseElement();
                    radioBuilder.CloseElement();
                }));
                authBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(231, "\n                ");
            // This group sits outside any AuthorizeView, so every user sees it. View-only users
            // still cannot change it, because it is inside the disabled fieldset.
            formBuilder.OpenComponent<EditRadioGroup<ChangeLogCalculationTypeEnum>>(232);
            formBuilder.AddAttribute(233, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("ChangeLogCalculationType"));
            formBuilder.AddAttribute(234, "ValidationFor", (Expression<Func<ChangeLogCalculationTypeEnum>>)(() => Dto.CompanySettingsDataObj.ChangeLogCalculationType));
            formBuilder.AddAttribute(235, "Value", Dto.CompanySettingsDataObj.ChangeLogCalculationType);
            formBuilder.AddAttribute(236, "ValueChanged", EventCallback.Factory.Create<ChangeLogCalculationTypeEnum>(this, value => Dto.CompanySettingsDataObj.ChangeLogCalculationType = value));
            formBuilder.AddAttribute(237, "ValueExpression", (Expression<Func<ChangeLogCalculationTypeEnum>>)(() => Dto.CompanySettingsDataObj.ChangeLogCalculationType));
            formBuilder.AddAttribute(238, "ChildContent", (RenderFragment)(radioBuilder =>
            {
                radioBuilder.OpenElement(239, "div");
                radioBuilder.AddAttribute(240, "class", "row");
                radioBuilder.OpenElement(241, "div");
                radioBuilder.AddAttribute(242, "class", "col-lg-6 ");
                radioBuilder.OpenElement(243, "label");
                radioBuilder.AddAttribute(244, "class", "form-check-label");
                // The title attribute shows as a hover tooltip that explains the choice.
                radioBuilder.AddAttribute(245, "title", "If you want the system to automatically calculate your Submitted Price, select 'Calculate the Total Price by populating the Total Cost and Markup fields.'");
                radioBuilder.OpenComponent<InputRadio<ChangeLogCalculationTypeEnum>>(246);
                radioBuilder.AddAttribute(247, "Value", ChangeLogCalculationTypeEnum.CalculateTotalPrice);
                radioBuilder.AddAttribute(248, "class", "form-check-input");
                radioBuilder.CloseComponent();
                radioBuilder.AddContent(249, " ");
                radioBuilder.AddContent(250, EnumExtensions.GetDisplayName(ChangeLogCalculationTypeEnum.CalculateTotalPrice));
                radioBuilder.CloseElement();
                radioBuilder.CloseElement();
                radioBuilder.AddMarkupContent(251, "\n                        ");
                radioBuilder.OpenElement(252, "div");
                radioBuilder.AddAttribute(253, "class", "col-lg-6");
                radioBuilder.OpenElement(254, "label");
                radioBuilder.AddAttribute(255, "class", "form-check-label");
                radioBuilder.AddAttribute(256, "title", "If you do NOT want the system to automatically calculate your Submitted Price, 'Calculate the markup by populating Total Cost and Submitted Price.'");
                radioBuilder.OpenComponent<InputRadio<ChangeLogCalculationTypeEnum>>(257);
                radioBuilder.AddAttribute(258, "Value", ChangeLogCalculationTypeEnum.CalculateMarkup);
                radioBuilder.AddAttribute(259, "class", "form-check-input");
                radioBuilder.CloseComponent();
                radioBuilder.AddContent(260, " ");
                radioBuilder.AddContent(261, EnumExtensions.GetDisplayName(ChangeLogCalculationTypeEnum.CalculateMarkup));
                radioBuilder.CloseElement();
                radioBuilder.CloseElement();
                radioBuilder.CloseElement();
            }));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(262, "\n            ");
            formBuilder.OpenComponent<AuthorizeView>(263);
            formBuilder.AddAttribute(264, "Policy", "CompanyAdd");
            formBuilder.AddAttribute(265, "ChildContent", (RenderFragment<AuthenticationState>)(authState => authBuilder =>
            {
                authBuilder.OpenElement(266, "div");
                authBuilder.AddAttribute(267, "class", "col-sm-6");
                // The nullable int binding lets this id be left empty.
                authBuilder.OpenComponent<EditNumber<int?>>(268);
                authBuilder.AddAttribute(269, "PropertyInfo", PropertyReflections.GetCompanyDtoProperty("SellemexCompanyId"));
                authBuilder.AddAttribute(270, "ValidationFor", (Expression<Func<int?>>)(() => Dto.SellemexCompanyId));
                authBuilder.AddAttribute(271, "Value", Dto.SellemexCompanyId);
                authBuilder.AddAttribute(272, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Dto.SellemexCompanyId = value));
                authBuilder.AddAttribute(273, "ValueExpression", (Expression<Func<int?>>)(() => Dto.SellemexCompanyId));
                authBuilder.CloseComponent();
                // One checkbox is rendered per entry in the Modules dictionary, labelled with the
                // display name of its key. The foreach variable is a fresh copy on each pass, so
                // each lambda writes back to its own key. Sequence 274 repeats once for each
                // entry.
                foreach (var item in Dto.CompanySettingsDataObj.Modules)
                {
                    authBuilder.OpenComponent<EditCheckbox>(274);
                    authBuilder.AddAttribute(275, "LabelTextOverride", EnumExtensions.GetDisplayName(item.Key));
                    authBuilder.AddAttribute(276, "Value", Dto.CompanySettingsDataObj.Modules[item.Key].IsActive);
                    authBuilder.AddAttribute(277, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Dto.CompanySettingsDataObj.Modules[item.Key].IsActive = value));
                    authBuilder.AddAttribute(278, "ValueExpression", (Expression<Func<bool>>)(() => Dto.CompanySettingsDataObj.Modules[item.Key].IsActive));
                    authBuilder.CloseComponent();
                }
                authBuilder.CloseElement();
            }));
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(279, "\n              ");
            formBuilder.OpenElement(280, "div");
            formBuilder.AddAttribute(281, "class", "col-sm-6");
            formBuilder.AddMarkupContent(282, "<div class=\"mb-2\"><label class=\"me-3\" for=\"workingDays\">Working Days</label></div>");
            // One checkbox is rendered per entry in WorkingDays, in list order.
            for (int i = 0; i < Dto.CompanySettingsDataObj.WorkingDays.Count; i++)
            {
                // The lambdas below run later, when a box is clicked. They would all see the
                // shared loop variable at its final value, Count, and index past the end. Example:
                // with 7 days, every lambda would read WorkingDays[7]. The per-pass copy fixes
                // each lambda to its own index.
                int tempIndex = i;
                formBuilder.OpenComponent<EditCheckbox>(283);
                // The label for position tempIndex is taken from the same position in
                // GetList<DayOfWeek>(DayOfWeek.Sunday). WorkingDays must therefore follow that
                // list's order and must be no longer than it.
                formBuilder.AddAttribute(284, "LabelTextOverride", EnumExtensions.GetDisplayName(EnumExtensions.GetList<DayOfWeek>(DayOfWeek.Sunday)[tempIndex]));
                formBuilder.AddAttribute(285, "DivCss", "d-inline-block mb-2 me-3");
                formBuilder.AddAttribute(286, "Value", Dto.CompanySettingsDataObj.WorkingDays[tempIndex].IsActive);
                formBuilder.AddAttribute(287, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Dto.CompanySettingsDataObj.WorkingDays[tempIndex].IsActive = value));
                formBuilder.AddAttribute(288, "ValueExpression", (Expression<Func<bool>>)(() => Dto.CompanySettingsDataObj.WorkingDays[tempIndex].IsActive));
                formBuilder.CloseComponent();
            }
            formBuilder.CloseElement();
            formBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs before the page shows any data. Any render that happens while these awaits are pending
    /// hits the null-Dto branch.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The cascaded authentication task is awaited so that userInfo is built from the signed-in
        // user's claims. The fieldset later reads its view-only policy flag.
        var authState = await authenticationStateTask;
        userInfo = new UserClaimBuilder(authState.User);

        // CompanyId is passed as is, including null when the route had no id.
        PageDto = await coreAuthorizedClient.GetCompanyPage(CompanyId);

        if (PageDto is not null)
        {
            DtoOriginal = PageDto.CompanyDto;
            if(DtoOriginal is not null)
            {
                // A JSON serialize and deserialize round trip gives a separate object graph,
                // nested settings included. Edits to Dto therefore never reach DtoOriginal, and
                // dataUpdated can compare the two through CompanyDto.Equals.
                Dto = MELVATIA.Common.TextJsonSerializer.DeserializeJson<CompanyDto>(MELVATIA.Common.TextJsonSerializer.SerializeJson(DtoOriginal));
                // Sets the starting country so that the district and postal-code fields match the
                // loaded record on the first full render.
                countryDto = PageDto.Countries?.FirstOrDefault(w => w.CountryId == Dto.CountryId);
                // The edit context is created only here, once Dto exists. If loading failed it
                // stays null, but the form is then never rendered.
                editContext = new EditContext(Dto);
            }            
        }
    }

    /// <summary>
    /// Only the first chosen file is used. RequestImageFileAsync re-encodes it as PNG and scales it
    /// to fit within 300 by 300. OpenReadStream refuses anything larger than 512000 bytes by
    /// throwing, and then Dto.Logo stays as it was. The bytes are Base64-encoded into a data URL
    /// and stored on the working copy, so the new logo shows in the img tag.
    /// </summary>
    async Task LoadFile(InputFileChangeEventArgs e)
    {
        var imageFile = await e.File.RequestImageFileAsync("image/png", 300, 300);
        using (var ms = new MemoryStream())
        using (var stream = imageFile.OpenReadStream(512000))
        {
            await stream.CopyToAsync(ms);
            Dto.Logo = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
        }
    }

    /// <summary>
    /// Undoes or clears the logo. When the current logo differs from the original, it is reverted
    /// to the original, or to null if the original was empty. When they match, it is cleared.
    /// Example: original null, current "X": they differ, so the result is null. Original "A",
    /// current "A": the result is null.
    /// </summary>
    void RemoveImage()
    {
        if (Dto?.Logo != DtoOriginal?.Logo)
        {
            if (!string.IsNullOrEmpty(DtoOriginal?.Logo))
            {
                Dto.Logo = DtoOriginal.Logo;
            }
            else
            {
                Dto.Logo = null;
            }
        }
        else
        {
            Dto.Logo = null;
        }
        // Asks for a re-render so that the image and the button's icon reflect the new Logo value
        // at once.
        StateHasChanged();
    }

    /// <summary>
    /// Runs only after validation passes. IsUpdated is set from the live comparison before anything
    /// is sent, so the server receives that flag.
    /// </summary>
    private async Task Save()
    {
        Dto.IsUpdated = dataUpdated;
        if (Dto.IsUpdated)
        {
            // On a non-null response the returned company becomes the new baseline and is copied
            // again into a fresh working copy. A new EditContext is then built over that copy,
            // which drops the old validation state. If the response is null, nothing changes, no
            // toast is shown, and the edits stay pending.
            var apiResponse = await coreAuthorizedClient.SaveCompanyPage(Dto);
            if (apiResponse is not null)
            {
                DtoOriginal = apiResponse;
                toastService.ShowSuccess("Save Successful");
                Dto = MELVATIA.Common.TextJsonSerializer.DeserializeJson<CompanyDto>(MELVATIA.Common.TextJsonSerializer.SerializeJson(DtoOriginal));
                editContext = new EditContext(Dto);
            }
        }
        else
        {
            // When nothing differs from the baseline, no request is made and only an info toast is
            // shown.
            toastService.ShowInfo("No Changes Detected.");
        }
    }
    #endregion Methods

    #region Private Properties

    /// <summary>
    /// Supplied as a cascading value by the surrounding authentication setup. It is awaited once
    /// during initialization.
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    /// <summary>
    /// Null until a company has been loaded; it is replaced together with Dto after every
    /// successful save.
    /// </summary>
    private EditContext editContext;

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }

    [Inject]
    private IToastService toastService { get; set; }

    /// <summary>
    /// Built from the user's claims during initialization; the form reads its policy flags to
    /// disable the fieldset.
    /// </summary>
    private UserClaimBuilder userInfo;

    /// <summary>
    /// The lookup entry for the working copy's current country. It is set during initialization and
    /// by the CountryId setter, and it decides the district label and the postal-code mask.
    /// </summary>
    private CountryDto countryDto;

    #endregion Private Properties

    #region Public Properties

    /// <summary>
    /// Filled from the optional route segment; null when the URL carries no id.
    /// </summary>
    [Parameter]
    public int? CompanyId { get; set; }

    /// <summary>
    /// Everything returned by GetCompanyPage: the company plus the Countries and GoverningDistricts
    /// lookup lists used by the selects.
    /// </summary>
    public CompanyPageDto PageDto { get; set; }

    /// <summary>
    /// The working copy that the form binds to and edits. It never shares objects with DtoOriginal,
    /// because both are produced by the JSON round trip.
    /// </summary>
    public CompanyDto Dto { get; set; }

    /// <summary>
    /// The baseline as last loaded or as returned by the last successful save. Change detection and
    /// the logo undo compare against it.
    /// </summary>
    public CompanyDto DtoOriginal { get; set; }

    /// <summary>
    /// Wraps Dto.CountryId so that changing the country also updates its dependent fields. Reading
    /// it requires Dto to be non-null.
    /// </summary>
    int? CountryId
    {
        get
        {
            return Dto.CountryId;
        }
        set
        {
            Dto.CountryId = value;
            // The district is cleared on every set, even when the same country is picked again. A
            // district from the old country would not be in the new filtered list.
            Dto.GoverningDistrictId = null;
            // Example: choosing a country whose entry has no district name and no postal-code mask
            // makes countryDto hide both the district and postal-code fields on the next render.
            countryDto = PageDto?.Countries?.FirstOrDefault(w => w.CountryId == Dto.CountryId);
        }
    }

    /// <summary>
    /// Null-safe change check. With Dto null, the expression is null == false, which is false, so
    /// nothing counts as changed before loading. Otherwise it is true exactly when
    /// CompanyDto.Equals reports that the working copy differs from the baseline.
    /// </summary>
    bool dataUpdated
    {
        get
        {
            return Dto?.Equals(DtoOriginal) == false;
        }
    }

    #endregion Public Properties
}
