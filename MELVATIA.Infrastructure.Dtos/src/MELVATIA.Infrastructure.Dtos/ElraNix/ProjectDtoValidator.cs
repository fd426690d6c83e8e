/*
 * FluentValidation rules that keep the expected start date on or before the expected end date,
 * with the failure reported on both properties.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ElraNix;

public class ProjectDtoValidator : AbstractValidator<ProjectDto>
{
    public ProjectDtoValidator()
    {
        RuleFor(x => x.ExpectedStartDate).LessThanOrEqualTo(o => o.ExpectedEndDate)
            .WithMessage("{PropertyName} must be <= Expected End Date.");

        RuleFor(x => x.ExpectedEndDate).GreaterThanOrEqualTo(o => o.ExpectedStartDate)
            .WithMessage("{PropertyName} must be >= Expected Start Date.");
    }
}
