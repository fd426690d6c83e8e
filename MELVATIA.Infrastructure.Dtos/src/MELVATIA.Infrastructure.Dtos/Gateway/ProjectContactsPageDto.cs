using MELVATIA.Infrastructure.Dtos.Contacts;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Represents the data returned from the Project Contacts Page Dto
    /// </summary>
    public class ProjectContactsPageDto
    {
        /// <summary>
        /// Gets or sets the list of contact cards
        /// </summary>
        public List<ContactCardDto> ContactCards { get; set; }

        /// <summary>
        /// Gets or sets the list of people for the add contact mode
        /// </summary>
        public List<PersonDto> People { get; set; }

        /// <summary>
        /// Gets or sets the list of contact types for the add contact mode
        /// </summary>
        public List<ContactTypeDto> ContactTypes { get; set; }

        /// <summary>
        /// Gets or sets the customers
        /// </summary>
        public List<CustomerDto> Customers { get; set; }
    }
}
