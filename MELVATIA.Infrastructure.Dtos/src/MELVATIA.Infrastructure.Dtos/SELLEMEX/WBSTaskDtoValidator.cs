/*
 * Validates one WBS task, applying every rule only when the task is not marked deleted, so deleted
 * tasks pass unchecked. The rules are registered by a protected ValidatorHelper called from the
 * constructor.
 */
using MELVATIA.Model.SELLEMEX;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSTaskDtoValidator : AbstractValidator<WBSTaskDto>
    {
        public WBSTaskDtoValidator()
        {
            ValidatorHelper();

        }

        protected void ValidatorHelper()
        {
            When(w => !w.IsDeleted, () =>
            {
                // The range is inclusive, so 0 and 99999 pass while -1 or 100000 fail.
                RuleFor(f => f.InitialBLHB)
                    .NotNull()
                    .WithMessage("BLHB is required")
                    .Must(m => (m >= 0 && m <= 99999))
                    .WithMessage("BLHB must be between 0 and 99,999")
                    ;



                RuleFor(f => f.NamesData).NotNull();
                // Both Must checks run, so a one-item list with blank text reports both the
                // level-count and the Level 1 messages.
                RuleFor(f => f.NamesData.TaskNames)
                    .NotNull()
                    .Must(m => m?.Count >= 3)
                    .WithMessage("There must be at least 3 levels of names.")
                    .Must(m => m?.Count > 0 && !string.IsNullOrWhiteSpace(m[0].Value)).WithMessage("Level 1 description is required.")
                    .When(f => f.NamesData != null);

                // Each name level must also pass the character rule in TaskNameValidator.
                RuleForEach(f => f.NamesData.TaskNames).SetValidator(x => new TaskNameValidator()).When(f => f.NamesData != null);

                RuleFor(f => f.CostCodeLookupId).Must(m => m > 0)
                    .WithMessage("Labor Code must be selected.");

            });
        }
    }



}
