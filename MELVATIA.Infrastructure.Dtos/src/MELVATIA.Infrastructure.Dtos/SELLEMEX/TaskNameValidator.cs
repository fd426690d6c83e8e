/*
 * Validates a wrapped task name so it holds only ASCII letters, digits, spaces, hyphens and
 * underscores.
 */
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class TaskNameValidator : AbstractValidator<Wrapper<string>>
    {
        public TaskNameValidator()
        {
            // The star quantifier lets an empty string pass.
            RuleFor(x => x.Value).Matches("^[\\- a-zA-Z0-9_]*$")
                .WithMessage("This contains invalid characters(s).");
        }
    }
}
