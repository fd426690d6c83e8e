/*
 * Declares a validator for ProjectTeamDto that defines no rules.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectTeamDtoValidator : AbstractValidator<ProjectTeamDto>
    {
        public ProjectTeamDtoValidator()
        {
        }
    }
}
