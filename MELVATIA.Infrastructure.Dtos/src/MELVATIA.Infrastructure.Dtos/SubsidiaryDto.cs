using MELVATIA.Model;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// SubsidiaryDto
    /// </summary>
    /// <seealso cref="MELVATIA.Model.SubsidiaryBase" />
    public class SubsidiaryDto : SubsidiaryBase
    {
        /// <summary>
        /// This helper object has <see cref="AuditFieldsDto" /> which can be obtained from EF for comparison to determine
        /// if this record has not been updated, and will need to be updated.
        /// </summary>
        public AuditFieldsDto? AuditFieldsDto { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is updated.
        /// </summary>
        public bool IsUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        [Display(Name = "Is Deleted")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the count of count of divisions in this subsidiary
        /// </summary>
        [Display(Name = "Divisions")]
        public int DivisionCount { get; set; }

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

            // Only a SubsidiaryDto or a subclass can match; a plain SubsidiaryBase is never equal.
            if (obj is SubsidiaryDto result)
            {
                // IsUpdated, DivisionCount and AuditFieldsDto are left out, so a change to only
                // those leaves two instances equal. Name and SubsidiaryCode go through
                // IfNullThenEmptyString on both sides before the string comparison.
                return Name.IfNullThenEmptyString() == result.Name.IfNullThenEmptyString() &&
                    IsActive == result.IsActive &&
                    IsDeleted == result.IsDeleted &&
                    result.SubsidiaryCode.IfNullThenEmptyString() == SubsidiaryCode.IfNullThenEmptyString() &&
                    result.Id == Id &&
                    result.CompanyId == CompanyId &&
                    result.IndustryClassificationId == IndustryClassificationId;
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
            // The hash comes from SubsidiaryBase. Equality is defined by the field list in Equals
            // above, so any change there must keep equal instances hashing alike.
            return base.GetHashCode();
        }
    }
}
