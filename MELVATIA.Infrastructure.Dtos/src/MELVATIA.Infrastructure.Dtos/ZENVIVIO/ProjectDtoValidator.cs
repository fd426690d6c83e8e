using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// Validator for <see cref="ProjectDto"/>.
/// </summary>
public class ProjectDtoValidator : AbstractValidator<ProjectDto>
{
}
