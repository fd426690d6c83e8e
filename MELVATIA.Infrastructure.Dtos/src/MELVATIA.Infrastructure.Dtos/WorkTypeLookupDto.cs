using MELVATIA.Model;
using FluentValidation;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// Database Data Transfer Object
    /// </summary>
    public class WorkTypeLookupDto : WorkTypeLookupBase
    {
        /// <summary>
        /// Flag for if Work Type is Active
        /// </summary>
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the name of the Work Type
        /// </summary>
        [Display(Name = "Work Type Mapped To")]
        public string? WorkTypeName { get; set; }

        /// <summary>
        /// This helper object has <see cref="AuditFieldsDto"/> which can be obtained from EF for comparison to determine
        /// if this record has not been updated, and will need to be updated.
        /// </summary>
        public AuditFieldsDto? AuditFieldsDto { get; set; }

        /// <summary>
        /// Is this Work Type Item Updated
        /// </summary>
        public bool IsUpdated { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The is check also accepts subclasses, so equality depends only on the fields below
            // and not on the exact runtime type.
            if (obj is WorkTypeLookupDto result)
            {
                // Only Name, IsActive and WorkTypeId are compared. WorkTypeName, AuditFieldsDto
                // and IsUpdated are ignored. A null Name counts as empty, so null and "" compare
                // equal.
                return Name.IfNullThenEmptyString() == result.Name.IfNullThenEmptyString() &&
                    IsActive == result.IsActive &&
                    WorkTypeId == result.WorkTypeId;
            }

            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// WorkTypeLookupDtoValidator
    /// </summary>
    public class WorkTypeLookupDtoValidator : AbstractValidator<WorkTypeLookupDto>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkTypeLookupDtoValidator"/> class.
        /// </summary>
        public WorkTypeLookupDtoValidator()
        {
            // WorkTypeId is checked only when Name is null or empty, so a record must carry a
            // name, a work type mapping, or both. With a name present, no rule runs.
            When(x => string.IsNullOrEmpty(x.Name), () =>
            {
                RuleFor(x => x.WorkTypeId).NotNull().WithMessage("Name or Work Type Mapping is required.");
            });
        }
    }
}
