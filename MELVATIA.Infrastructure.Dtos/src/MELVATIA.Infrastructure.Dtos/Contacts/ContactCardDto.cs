/*
 * Carries a contact card that links a project to a required customer and an optional person;
 * equality depends on which customer and person are attached, not on the card's own ids.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Contacts
{
    public class ContactCardDto
    {
        public int ContactCardId { get; set; } = 0;
        public int ProjectId { get; set; } = 0;

        [Required(ErrorMessage = "{0} is required.")]
        [Display(Name = "Customer")]
        public CustomerDto CustomerDto { get; set; }

        [Display(Name = "Person")]
        public PersonDto PersonDto { get; set; }

        public bool IsUpdated { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var other = obj as ContactCardDto;
            if (other != null)
            {
                // Equal when both customers are absent or match by Id through CustomerEquals, and
                // both persons are absent or match through PersonEquals on the other's Id;
                // ContactCardId, ProjectId and IsUpdated play no part.
                return ((CustomerDto == null && other.CustomerDto == null || CustomerDto != null && CustomerDto.CustomerEquals(other.CustomerDto?.Id)) && (PersonDto == null && other.PersonDto == null || PersonDto != null && other.PersonDto != null && PersonDto.PersonEquals(other.PersonDto.Id)));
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
}
