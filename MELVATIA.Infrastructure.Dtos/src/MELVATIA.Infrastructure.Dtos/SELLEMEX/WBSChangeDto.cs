/*
 * Extends the WBS change base with display and state flags, value equality and a validator. Equals
 * first checks the flags, ids, name and implementation date, and compares Data only when all of
 * those match. The validator requires a name and a change order id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using MELVATIA.Model.SELLEMEX;

using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSChangeDto : WBSChangeBase
    {
        [Display(Name = "External Change Order Number")]
        public string ExternalChangeOrderNumber { get; set; }
        public bool IsUpdated { get; set; }
        [Display(Name = "Activate WBS Change")]
        public bool ActivateWBSChange { get; set; }
        public AuditFieldsDto AuditFieldsDto { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var p = obj as WBSChangeDto;
            if (p is not null)
            {
                // ExternalChangeOrderNumber and AuditFieldsDto are left out of the comparison, so
                // they never affect equality.
                if (!(ActivateWBSChange == p.ActivateWBSChange
                    && IsUpdated == p.IsUpdated
                    && this.WBSChangeId == p.WBSChangeId
                    && this.ChangeOrderId == p.ChangeOrderId
                    && this.WBSId == p.WBSId
                    && this.Name.IfNullThenEmptyString() == p.Name.IfNullThenEmptyString()
                    && this.ImplementationDate == p.ImplementationDate)) return false;
                // Reached only when every listed field matches; this.Data must be set because its
                // Equals is called.
                return this.Data.Equals(p.Data);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    public class WBSChangeDtoValidator : AbstractValidator<WBSChangeDto>
    {
        public WBSChangeDtoValidator()
        {
            ValidatorHelper();
        }
        protected void ValidatorHelper()
        {
            // For a string, NotEmpty rejects null, empty and whitespace-only names.
            RuleFor(f => f.Name).NotEmpty().WithMessage("{PropertyName} is required.");
            // NotNull fails only when no value is present; it does not check what the id refers
            // to.
            RuleFor(f => f.ChangeOrderId).NotNull().WithMessage("{PropertyName} is required.");
        }
    }
}
