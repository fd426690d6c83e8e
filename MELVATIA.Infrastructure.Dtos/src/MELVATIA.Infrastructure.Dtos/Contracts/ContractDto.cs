/*
 * Extends ContractBase with a project number, contract name and a derived original composite rate,
 * and pairs it with a validator that requires the three dates, keeps start no later than end and
 * keeps the awarded date no later than the day the validator was built.
 */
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
        /// <summary>
        /// Labor cost per labor hour: a cost of 5000 over 100 hours gives 50.
        /// </summary>
        public decimal? OriginalCompositeRate
        {
            get
            {
                // Null when either input is missing; zero hours returns 0 instead of dividing,
                // which would throw DivideByZeroException.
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

            var other = obj as ContractDto;
            if (other != null)
            {
                // Equality covers only these seven fields; ContractName and the derived rate have
                // no effect on it.
                return AwardedDate == other.AwardedDate
                    && ContractTypeId == other.ContractTypeId
                    && EndDate == other.EndDate
                    && other.RetentionPercent == RetentionPercent
                    && IsTaxExempt == other.IsTaxExempt
                    && StartDate == other.StartDate
                    && ProjectNumber == other.ProjectNumber;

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
            // Read once in the constructor, so a validator instance kept past midnight still
            // compares against the earlier day.
            DateTime maxAwardedDate = DateTime.Today;

            RuleFor(p => p.AwardedDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(p => p.StartDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(p => p.EndDate).NotEmpty()
                .WithMessage("{PropertyName} is required.");
            RuleFor(x => x.ProjectNumber).MaximumLength(200)
                .WithMessage("{PropertyName} must be < {MaxLength} characters.");

            // The start/end check is stated from both sides, so an inverted pair reports an error
            // on StartDate and on EndDate.
            RuleFor(x => x.StartDate).LessThanOrEqualTo(o => o.EndDate)
                .WithMessage("{PropertyName} must be <= End Date.");
            RuleFor(x => x.EndDate).GreaterThanOrEqualTo(o => o.StartDate)
                .WithMessage("{PropertyName} must be >= Start Date.");

            RuleFor(x => x.AwardedDate).LessThanOrEqualTo(maxAwardedDate)
                .WithMessage(
                    "Awarded date must be today or in the past"
                );
        }
    }
}
