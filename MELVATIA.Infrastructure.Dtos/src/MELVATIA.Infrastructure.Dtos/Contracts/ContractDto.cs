using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Model;
using MELVATIA.Model.Enums;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Contracts
{
    public class ContractDto : ContractBase
    {
        [Display(Name = "Project Number")]
        public string ProjectNumber { get; set; }
        public string ContractName { get; set; }
        public decimal? OriginalCompositeRate
        {
            get
            {
                if (OriginalEstimatedLaborHours == null || OriginalEstimatedLaborCost == null)
                    return null;
                else if (OriginalEstimatedLaborHours == 0)
                {
                    return 0;
                }
                else
                {
                    return OriginalEstimatedLaborCost / OriginalEstimatedLaborHours;
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var r2 = obj as ContractDto;
            if (r2 != null)
            {
                return AwardedDate == r2.AwardedDate
                    && ContractTypeId == r2.ContractTypeId
                    && EndDate == r2.EndDate
                    && r2.RetentionPercent == RetentionPercent
                    && IsTaxExempt == r2.IsTaxExempt
                    && StartDate == r2.StartDate
                    && ProjectNumber == r2.ProjectNumber;

            }
            else
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class ContractDtoValidator : AbstractValidator<ContractDto>
    {
        public ContractDtoValidator()
        {
            DateTime maxAppStartDate = System.DateTime.Today;

            RuleFor(p => p.AwardedDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(p => p.StartDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(p => p.EndDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(x => x.ProjectNumber).MaximumLength(200)
                .WithMessage("{PropertyName} must be < {MaxLength} characters.");

            RuleFor(x => x.StartDate).LessThanOrEqualTo(o => o.EndDate)
                .WithMessage("{PropertyName} must be <= End Date.");
            RuleFor(x => x.EndDate).GreaterThanOrEqualTo(o => o.StartDate)
                .WithMessage("{PropertyName} must be >= Start Date.");

            RuleFor(x => x.AwardedDate).LessThanOrEqualTo(maxAppStartDate)
                .WithMessage(
                    "Awarded date must be today or in the past"
                );
        }
    }
}
