using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Contract for the lists returned from API for project pages<br/>
    /// Used in New and Edit Pages
    /// </summary>
    public class ProjectPageListsDto
    {
        /// <summary>
        /// The subsidaries
        /// </summary>
        public List<SelectOptionDto<int>> Subsidiaries { get; set; }

        /// <summary>
        /// The Divisions
        /// </summary>
        public List<DivisionDto> Divisions { get; set; }

        /// <summary>
        /// Customers
        /// </summary>
        public List<CustomerDto> Customers { get; set; }

        /// <summary>
        /// The different users in the project team
        /// </summary>
        public List<UserDto> TeamUsers { get; set; }

        /// <summary>
        /// The contact types
        /// </summary>
        public List<ContactTypeDto> ContactTypes { get; set; }
    }
}
