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

            var r2 = obj as ContactCardDto;
            if (r2 != null)
            {
                return ((CustomerDto == null && r2.CustomerDto == null || CustomerDto != null && CustomerDto.CustomerEquals(r2.CustomerDto?.Id)) && (PersonDto == null && r2.PersonDto == null || PersonDto != null && r2.PersonDto != null && PersonDto.PersonEquals(r2.PersonDto.Id)));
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
