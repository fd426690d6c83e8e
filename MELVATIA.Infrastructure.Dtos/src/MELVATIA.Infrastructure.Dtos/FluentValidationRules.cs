/*
 * Adds a reusable NoSpaces rule that rejects any whitespace character and uses a default message
 * when none is given.
 */
using System.Text.RegularExpressions;

using FluentValidation;

public static class FluentValidationRules
{
    public static IRuleBuilder<T, string> NoSpaces<T>(this IRuleBuilder<T, string> property, string message = null)
    {
        // The pattern also accepts the empty string.
        var regex = new Regex(@"^[^\s]*$");
        return property.Matches(regex).WithMessage(message ?? "{PropertyName} must NOT contain any spaces.");
    }
}
