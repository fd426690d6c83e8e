/*
 * Carries hour and progress figures for each labor code, with two FluentValidation validators for
 * them. Fractions such as PercentWorkForProject are stored as fractions and shown through Filter
 * properties scaled to percentages. Equals compares most stored figures, and the hash uses only
 * LaborCode and CostCodeLookupId, which are both part of that comparison, so equal objects share a
 * hash. The first validator rejects only a negative current-week entry, and the submit validator
 * requires AccountingHours.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FluentValidation;
namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class LaborCodeSummaryDto
    {
        [Display(Name = "Labor Code Name")]
        public string LaborCodeName { get; set; } = "";
        [Display(Name = "Labor Code")]
        public string LaborCode { get; set; }
        [Display(Name = "Labor Code Color")]
        public string LaborCodeColor { get; set; }
        [Display(Name = "Changes")]
        public int Changes { get; set; }
        [Display(Name = "Accounting Hours")]
        public decimal? AccountingHours { get; set; }
        [Display(Name = "BLHB")]
        public decimal InitialBLHB { get; set; }
        [Display(Name = "New BLHB")]
        public decimal BLHB { get; set; }
        [Display(Name = "% Work Labor Code")]
        public decimal PercentWorkForLaborCode => 1;
        public int CostCodeLookupId { get; set; }

        [Display(Name = "% Work for Project")]
        public decimal? PercentWorkForProject {get; set;}
        /// <summary>
        /// Scales the fraction to a percent and rounds to two places. Math.Round defaults to
        /// round-half-to-even, so 0.12345 gives 12.345 and then 12.34, and 0.5 gives 50. A null
        /// fraction stays null.
        /// </summary>
        public decimal? PercentWorkForProjectFilter => (PercentWorkForProject != null) ? Math.Round(PercentWorkForProject.Value * 100, 2) : default(decimal?);

        [Display(Name = "Observed % Complete")]
        public decimal ObservedPercentComplete {get; set; }
        /// <summary>
        /// Not nullable, so it always yields a value; the default 0 gives 0.
        /// </summary>
        public decimal ObservedPercentCompleteFilter => Math.Round(ObservedPercentComplete * 100, 2);

        [Display(Name = "Productivity Differential")]
        public decimal? ProductivityDifferential { get; set; }
        /// <summary>
        /// Follows the same scale-and-round rule as PercentWorkForProjectFilter and carries the
        /// same display name as ProductivityDifferential.
        /// </summary>
        [Display(Name = "Productivity Differential")]
        public decimal? ProductivityDifferentialFilter => (ProductivityDifferential != null) ? Math.Round(ProductivityDifferential.Value * 100, 2) : default(decimal?);
        [Display(Name = "Change Count")]
        public int WBSChangeCount { get; set; }

        [Display(Name = "Change Order Count")]
        public int ChangeOrderCount { get; set; }
        [Display(Name = "Previous Accounting Hours")]
        public decimal? PreviousAccountingHours { get; set; }
        [Display(Name = "Current Week Accounting Hours")]
        public decimal? AccountingHoursEntry { get; set; }
        /// <summary>
        /// Compares every stored figure except LaborCodeColor and Changes; the derived Filter
        /// properties are not compared. Any object that is not a LaborCodeSummaryDto returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var p = obj as LaborCodeSummaryDto;
            if (p != null)
            return (this.LaborCodeName == p.LaborCodeName && this.LaborCode == p.LaborCode && 
                this.AccountingHours == p.AccountingHours && this.InitialBLHB == p.InitialBLHB && this.BLHB == p.BLHB && 
                this.PercentWorkForLaborCode == p.PercentWorkForLaborCode && 
                this.PercentWorkForProject == p.PercentWorkForProject && this.ObservedPercentComplete == p.ObservedPercentComplete && this.ProductivityDifferential == p.ProductivityDifferential && this.PreviousAccountingHours == p.PreviousAccountingHours && 
                this.AccountingHoursEntry == p.AccountingHoursEntry && this.WBSChangeCount == p.WBSChangeCount && this.ChangeOrderCount == p.ChangeOrderCount &&
                this.CostCodeLookupId == p.CostCodeLookupId);
        return false;
        }

        public override int GetHashCode()
        {
            // Both inputs are compared in Equals, so two objects that are equal always produce the
            // same hash. Objects with different hours can still share a hash.
            return HashCode.Combine(LaborCode, CostCodeLookupId);
        }
    }

    public class LaborCodeSummaryValidator : AbstractValidator<LaborCodeSummaryDto>
    {
        public LaborCodeSummaryValidator()
        {
            ValidatorHelper();
        }
        protected void ValidatorHelper()
        {
            var negativeNumber = "Value must not be negative.";
            // The rule runs only when an entry is present, so null passes. An entry of 0 passes,
            // and an entry of -0.5 fails with the message above.
            When(
                m => m.AccountingHoursEntry != null,
                () => {
                    RuleFor(m => m.AccountingHoursEntry)
                    .Must(m => m >= 0).WithMessage(negativeNumber);
                });
        }
    }
    public class LaborCodeSummarySubmitValidator : AbstractValidator<LaborCodeSummaryDto>
    {
        public LaborCodeSummarySubmitValidator()
        {
            ValidatorHelper();
        }
        protected void ValidatorHelper()
        {
            var requiredMsg = "Required: Enter a current value or Transfer Previous Values.";
            // Only AccountingHours is checked here, and a null value fails; the current-week entry
            // is left to the other validator.
            RuleFor(f => f.AccountingHours).NotNull().WithMessage(requiredMsg);
        }
    }
}
