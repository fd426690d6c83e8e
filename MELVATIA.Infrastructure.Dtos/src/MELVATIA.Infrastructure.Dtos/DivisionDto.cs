/*
 * Extends the division base with audit details, status flags and the subsidiary's name, and
 * defines equality over the division's own fields.
 */
using System.ComponentModel.DataAnnotations;

using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    public class DivisionDto : DivisionBase
    {
        public AuditFieldsDto AuditFieldsDto { get; set; }
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }
        public bool IsUpdated { get; set; }
        [Display(Name = "Is Deleted")]
        public bool IsDeleted { get; set; }

        [Display(Name = "Subsidiary Name")]
        public string SubsidiaryName { get; set; }

        /// <summary>
        /// A null argument or one of another type returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DivisionDto inputObj = obj as DivisionDto;
            if (inputObj != null)
            {
                // Id is compared here, so two otherwise identical divisions with different ids are
                // unequal. SubsidiaryName, AuditFieldsDto and IsUpdated are left out.
                return
                    inputObj.Name.IfNullThenEmptyString() == Name.IfNullThenEmptyString() &&
                    inputObj.IsActive == IsActive &&
                    inputObj.DivisionCode.IfNullThenEmptyString() == DivisionCode.IfNullThenEmptyString() &&
                    inputObj.Id == Id &&
                    inputObj.IndustryClassificationId == IndustryClassificationId &&
                    inputObj.SubsidiaryId == SubsidiaryId &&
                    inputObj.IsDeleted == IsDeleted;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
