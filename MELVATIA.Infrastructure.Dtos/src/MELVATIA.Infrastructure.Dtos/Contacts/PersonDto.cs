/*
 * Extends a person record with a display name, a company name and active flags. Equals compares
 * the id and the editable contact fields, counting null strings as empty. It leaves out
 * CustomerName, CustomerIsActive, IsUpdated and AuditFieldsDto.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.Contacts
{
    public class PersonDto : PersonBase
    {
        [Display(Name = "Name")]
        public string FullName
        {
            get
            {
                // Null names become empty text, so a FirstName of Ann with no LastName gives "Ann
                // " with a trailing space.
                return $"{FirstName} {LastName}";
            }
        }

        [Display(Name = "Company")]
        public string CustomerName { get; set; }

        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        public bool CustomerIsActive { get; set; }

        public bool IsUpdated { get; set; }

        public AuditFieldsDto AuditFieldsDto { get; set; }

        public bool PersonEquals(int? id)
        {
            return Id == id;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a PersonDto, including null, is unequal.
            var item = obj as PersonDto;

            if (item == null)
            {
                return false;
            }

            return (PersonEquals(item.Id)
                && FirstName.IfNullThenEmptyString() == item.FirstName.IfNullThenEmptyString()
                && LastName.IfNullThenEmptyString() == item.LastName.IfNullThenEmptyString()
                && CustomerId == item.CustomerId
                && JobTitle.IfNullThenEmptyString() == item.JobTitle.IfNullThenEmptyString()
                && Email.IfNullThenEmptyString() == item.Email.IfNullThenEmptyString()
                && Phone.IfNullThenEmptyString() == item.Phone.IfNullThenEmptyString()
                && Notes.IfNullThenEmptyString() == item.Notes.IfNullThenEmptyString()
                && IsActive == item.IsActive);
        }

        /// <summary>
        /// True when any optional field holds non-whitespace text; a Phone of only spaces counts as
        /// empty.
        /// </summary>
        public bool IncludesNonRequiredData()
        {
            return !string.IsNullOrWhiteSpace(JobTitle)
                || !string.IsNullOrWhiteSpace(Email)
                || !string.IsNullOrWhiteSpace(Phone)
                || !string.IsNullOrWhiteSpace(Notes);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
