using System.Linq.Expressions;
using System.Reflection;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MELVATIA.Web.Client.Common.FormControls;

/// <summary>
/// What the form controls share: the bound value (so that <c>@bind-Value</c> works; the inner input notifies the
/// cascaded EditContext), the label (the property's [Display] name, or <see cref="LabelTextOverride"/>; " *" when
/// required) and the validation message of <see cref="ValidationFor"/>.
/// </summary>
public abstract class EditControlBase<T> : ComponentBase
{
    /// <summary>The bound value.</summary>
    [Parameter] public T Value { get; set; }

    /// <summary>Raised with the new value.</summary>
    [Parameter] public EventCallback<T> ValueChanged { get; set; }

    /// <summary>The bound field.</summary>
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }

    /// <summary>The DTO property whose [Display] name labels the control and whose [Required] marks it.</summary>
    [Parameter] public PropertyInfo PropertyInfo { get; set; }

    /// <summary>The label text in place of the property's name ("" for no label).</summary>
    [Parameter] public string LabelTextOverride { get; set; }

    /// <summary>The field whose validation message is shown (the bound field when not given).</summary>
    [Parameter] public Expression<Func<T>> ValidationFor { get; set; }

    /// <summary>Marks the label as required even without [Required].</summary>
    [Parameter] public bool IsRequired { get; set; }

    /// <summary>Extra CSS classes of the label.</summary>
    [Parameter] public string LabelClass { get; set; }

    /// <summary>Other attributes, passed to the input ("class" is added to its classes).</summary>
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>The id of the input, which the label points to.</summary>
    protected string Id { get; } = "edit-" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>The label text without the required mark.</summary>
    protected string LabelText => LabelTextOverride ?? PropertyInfo.GetLabelName();

    /// <summary>The label, with " *" when required; nothing when the text is empty.</summary>
    protected RenderFragment FieldLabel => builder =>
    {
        // Only an empty text skips the label. A LabelTextOverride of "" hides it, while a null
        // override falls back to the property's name.
        if (string.IsNullOrEmpty(LabelText)) return;
        builder.OpenElement(0, "label");
        // Trim drops the trailing space when LabelClass is null or empty.
        builder.AddAttribute(1, "class", $"form-label {LabelClass}".Trim());
        // Points at Id, so the input must render with the same id for the label to target it.
        builder.AddAttribute(2, "for", Id);
        // Either IsRequired or the property's [Required] adds the mark.
        builder.AddContent(3, IsRequired || PropertyInfo.IsRequired() ? LabelText + " *" : LabelText);
        builder.CloseElement();
    };

    /// <summary>The validation message of <see cref="ValidationFor"/>, else of the bound field.</summary>
    protected RenderFragment FieldValidation => builder =>
    {
        // When neither ValidationFor nor a bound field is given, no message is rendered.
        if ((ValidationFor ?? ValueExpression) is not { } target) return;
        builder.OpenComponent<ValidationMessage<T>>(0);
        // nameof keeps the parameter name in step with ValidationMessage.
        builder.AddComponentParameter(1, nameof(ValidationMessage<T>.For), target);
        builder.CloseComponent();
    };

    /// <summary>The base CSS classes of the input plus the caller's "class".</summary>
    protected string Css(string baseCss) => $"{baseCss} {AdditionalAttributes?.GetValueOrDefault("class")}".Trim();
}
