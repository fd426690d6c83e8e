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
}
