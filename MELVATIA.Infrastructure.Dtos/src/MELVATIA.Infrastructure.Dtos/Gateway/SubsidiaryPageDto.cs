using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Contract for subsidiary page
    /// </summary>
    public class SubsidiaryPageDto
    {
        /// <summary>
        /// Gets or sets the subsidiary
        /// </summary>
        public SubsidiaryDto SubsidiaryDto { get; set; }

        /// <summary>
        /// Gets or sets the division dtos
        /// </summary>
        public List<DivisionDto> Divisions { get; set; }

        /// <summary>
        /// Gets or sets the Division to be created
        /// </summary>
        public DivisionDto DivisionDto { get; set; }
    }

    /// <summary>
    /// Validator for <see cref="SubsidiaryPageDto"/>
    /// </summary>
    public class SubsidiaryPageDtoValidator : AbstractValidator<SubsidiaryPageDto>
    {
        /// <summary>
        /// Validates the subsidiary creation page and validates the subsidiary and division
        /// information if the subsidiary is new
        /// </summary>
        public SubsidiaryPageDtoValidator()
        {
            // The Name and code rules below run only when a subsidiary is present, so a null one
            // reports only the NotNull error.
            RuleFor(x => x.SubsidiaryDto)
                .NotNull();
            RuleFor(x => x.SubsidiaryDto.Name)
                .NotEmpty()
                .WithMessage("{PropertyName} is required.")
                .When(x => x.SubsidiaryDto != null);
            // MaximumLength is inclusive: a 200-character name passes and 201 fails. The code
            // limit of 20 works the same way.
            RuleFor(x => x.SubsidiaryDto.Name)
                .MaximumLength(200)
                .WithMessage("{PropertyName} must be < {MaxLength} characters.")
                .When(x => x.SubsidiaryDto != null);
            RuleFor(x => x.SubsidiaryDto.SubsidiaryCode)
               .MaximumLength(20)
               .WithMessage("{PropertyName} must be < {MaxLength} characters.")
               .When(x => x.SubsidiaryDto != null);

            // Id 0 marks a new subsidiary, which must come with a division. A null subsidiary
            // gives null here, so these rules are skipped.
            When(x => x.SubsidiaryDto?.Id == 0, () =>
            {
                RuleFor(w => w.DivisionDto)
                    .NotNull();

                // Gated on a present division, so a null one reports only the NotNull error.
                RuleFor(w => w.DivisionDto.Name)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.")
                    .When(w => w.DivisionDto != null);

                RuleFor(x => x.DivisionDto.Name)
                    .MaximumLength(200)
                    .WithMessage("{PropertyName} must be < {MaxLength} characters.")
                    .When(x => x.DivisionDto != null);
                RuleFor(x => x.DivisionDto.DivisionCode)
                    .MaximumLength(20)
                    .WithMessage("{PropertyName} must be < {MaxLength} characters.")
                    .When(x => x.DivisionDto != null);
            });
        }
    }
}
