/*
 * Renders one project type option as a checkbox labelled with the enum's display name, followed by
 * a square-foot number input inside a fieldset that is disabled while the box is unchecked. Both
 * inputs write straight into the parent's Dto through their ValueChanged callbacks, so the
 * component edits that object in place rather than holding its own copy. Each ValueExpression
 * points at the same Dto property so an enclosing EditForm can track the field.
 */
using System.Linq.Expressions;
using MELVATIA.Model.SerializedObjects;
using MELVATIA.Web.Client.Common.FormControls;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace MELVATIA.Web.Client.Core.Shared.Project;

[Authorize]
public class ProjectTypeInformation : ComponentBase {
    [EditorRequired, Parameter]
    public required ProjectTypeData Dto { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-lg-6");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-12");
        builder.OpenElement(6, "label");
        builder.AddAttribute(7, "class", "form-check-label");
        builder.OpenComponent<InputCheckbox>(8);
        builder.AddAttribute(9, "class", "form-check-input");
        builder.AddAttribute(10, "Value", Dto.IsChecked);
        // Because the callback is bound to this component, toggling it re-renders the fieldset so
        // its disabled state follows the new value.
        builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { Dto.IsChecked = value; }));
        // InputCheckbox, as an InputBase, needs this expression and a cascading EditContext, so
        // the component must sit inside an EditForm.
        builder.AddAttribute(12, "ValueExpression", (Expression<Func<bool>>)(() => Dto.IsChecked));
        builder.CloseComponent();
        builder.AddContent(13, " ");
        builder.AddContent(14, EnumExtensions.GetDisplayName(Dto.ProjectTypeEnum));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n  ");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "row");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "col-12");
        builder.OpenElement(20, "fieldset");
        // Blazor omits the attribute when the bool is false. Unchecking disables the input but
        // leaves any earlier Dto.Value in place.
        builder.AddAttribute(21, "disabled", !Dto.IsChecked);
        builder.OpenComponent<EditNumber<decimal?>>(22);
        builder.AddAttribute(23, "LabelClass", "d-none");
        // The property is looked up by the string "Value", so renaming ProjectTypeData.Value
        // requires changing this literal too.
        builder.AddAttribute(24, "Property", PropertyReflections.GetprojectTypeDataProperty("Value"));
        builder.AddAttribute(25, "Suffix", "Sq Ft");
        builder.AddAttribute(26, "Value", Dto.Value);
        // The input is nullable, so clearing it stores null in Dto.Value rather than zero.
        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, (decimal? value) => { Dto.Value = value; }));
        builder.AddAttribute(28, "ValueExpression", (Expression<Func<decimal?>>)(() => Dto.Value));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
