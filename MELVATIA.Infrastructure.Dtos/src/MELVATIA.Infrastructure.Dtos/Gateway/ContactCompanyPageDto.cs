/*
 * Carries one customer with the contact type and person lists that go with it. The page validator
 * runs the customer validator on CustomerDto alone, so neither list is checked.
 */
using FluentValidation;
using MELVATIA.Infrastructure.Dtos.Contacts;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    public class ContactCompanyPageDto
    {
        public CustomerDto CustomerDto { get; set; }
        public List<ContactTypeDto> ContactTypes{ get; set; }
        public List<PersonDto> People { get; set; }
    }

    /// <summary>
    /// Validator for <see cref="ContactCompanyPageDto"/>: the company by its own rules.
    /// </summary>
    public class ContactCompanyPageDtoValidator : AbstractValidator<ContactCompanyPageDto>
    {
        public ContactCompanyPageDtoValidator()
        {
            RuleFor(x => x.CustomerDto).SetValidator(new CustomerDtoValidator());
        }
    }
}
