/*
 * Describes a customer with name, company, contact type and active flag, validated both by data
 * annotations and by the FluentValidation validator below, which repeats the required and
 * 200-character limits on Name.
 */
using System;

using System.ComponentModel.DataAnnotations;
using MELVATIA.Model.Enums;
using MELVATIA.Infrastructure.Dtos.Contracts;
using FluentValidation;
using MELVATIA.Model.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Contacts
{
    public class CustomerDto
    {
        public int Id { get; set; }

        [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
        [Required(ErrorMessage = "{0} is required.")]
        [Display(Name = "Name")]
        public string Name { get; set; }

        public int CompanyId { get; set; }

        /// <summary>
        /// An unbound enum property holds 0, so a contact type that was never chosen fails this
        /// range with the required message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")] //to ensure not 0
        [Display(Name = "Contact Type")]
        public ContactTypeEnum ContactTypeId { get; set; }

        [Display(Name = "Company Type")]
        public string ContactType => ContactTypeId.GetDisplayName();

        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        public bool IsUpdated { get; set; }

        public AuditFieldsDto AuditFieldsDto { get; set; }

        /// <summary>
        /// Takes a nullable id so callers can pass another customer's Id through ?.; a null
        /// argument never matches, since an int compared with a null int? is false.
        /// </summary>
        public bool CustomerEquals(int? id)
        {
            return Id == id;
        }

        public override bool Equals(object obj)
        {
            var other = obj as CustomerDto;
            if (other != null)
            {
                // Also requires matching name, contact type and active flag; CompanyId, IsUpdated
                // and AuditFieldsDto are ignored.
                return CustomerEquals(other.Id)
                    && Name.IfNullThenEmptyString() == other.Name.IfNullThenEmptyString()
                    && ContactTypeId == other.ContactTypeId
                    && IsActive == other.IsActive;
            }
            else
            {
                return false;
            }
        }
        public override int GetHashCode()
        {
            return Id;
        }
    }

    public class CustomerDtoValidator : AbstractValidator<CustomerDto>
    {
        public CustomerDtoValidator()
        {
            RuleFor(x => x.Name).NotEmpty()
                .WithMessage("{PropertyName} is required.");

            RuleFor(x => x.Name).MaximumLength(200)
                .WithMessage("{PropertyName} must be < {MaxLength} characters.");
        }
    }
}
