/*
 * Holds a contact type's enum identifier with its name and description.
 */
using MELVATIA.Model.Enums;

namespace MELVATIA.Infrastructure.Dtos.Contacts
{
    public class ContactTypeDto
    {
        public ContactTypeEnum Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
