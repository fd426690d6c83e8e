/*
 * Defines FluentValidation rules for ProjectSetupDto that repeat the annotation limits on name,
 * description, subsidiary and division, and that require a status, an address and a customer.
 * Nested validators run on AddressObjDto and CustomerDto. The contract validator runs only when a
 * contract is present and the status is one of the backlog statuses, so a contract under any other
 * status is not checked.
 */
using MELVATIA.Common.Constants;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectSetupDtoValidator : AbstractValidator<ProjectSetupDto>
    {
        public ProjectSetupDtoValidator()
        {
            RuleFor(x => x.Name).NotEmpty().WithMessage("{PropertyName} is required.");
            RuleFor(x => x.Name).MaximumLength(200).WithMessage("{PropertyName} must be < {MaxLength} characters.");
            RuleFor(x => x.Description).MaximumLength(2000).WithMessage("{PropertyName} must be < {MaxLength} characters.");
            // NotEmpty on an enum rejects its default value.
            RuleFor(x => x.ProjectStatusTypeId).NotEmpty().WithMessage("{PropertyName} is required.");

            RuleFor(x => x.AddressObjDto).SetValidator(new AddressObjDtoValidator()).NotNull();
            RuleFor(x => x.CustomerDto).SetValidator(new CustomerDtoValidator()).NotNull().WithMessage("{PropertyName} is required.");
            When(x => x.ContractDto != null && Statuses.BacklogStatuses.Contains(x.ProjectStatusTypeId), () =>
            {
                RuleFor(p => p.ContractDto).SetValidator(new ContractDtoValidator()).NotNull();
            });

            RuleFor(x => x.SubsidiaryId).GreaterThan(0).WithMessage("{PropertyName} is required.");
            RuleFor(x => x.DivisionId).GreaterThan(0).WithMessage("{PropertyName} is required.");
        }
    }
}
