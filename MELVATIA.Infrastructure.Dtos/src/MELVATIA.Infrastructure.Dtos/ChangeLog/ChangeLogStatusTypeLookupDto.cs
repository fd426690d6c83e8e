/*
 * Holds one change-log status lookup entry, adding display flags, a mapped status name and audit
 * data to the inherited fields, and defines equality over only its name, active flag and mapped
 * status type id.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogStatusTypeLookupDto : ChangeLogStatusTypeLookupBase
    {
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }
        

        public bool IsInUse { get; set; }

        public bool IsDefaultApproved { get; set; }

        [Display(Name = "Change Order Status Mapped To")]
        public string ChangeLogStatusTypeName { get; set; }

        public AuditFieldsDto AuditFieldsDto { get; set; }

        public bool IsUpdated { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var p = obj as ChangeLogStatusTypeLookupDto;
            if (p == null)
            {
                return false;
            }

            // Equality needs Name (after IfNullThenEmptyString on both sides), IsActive and
            // ChangeLogStatusTypeId to match, so IsInUse, IsDefaultApproved,
            // ChangeLogStatusTypeName, AuditFieldsDto and IsUpdated never affect it.
            return (Name.IfNullThenEmptyString() == p.Name.IfNullThenEmptyString()
                    && IsActive == p.IsActive
                    && ChangeLogStatusTypeId == p.ChangeLogStatusTypeId);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
