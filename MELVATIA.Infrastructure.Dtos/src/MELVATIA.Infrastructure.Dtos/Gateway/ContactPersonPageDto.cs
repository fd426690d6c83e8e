/*
 * Carries one person together with int-valued options listing the contact companies to pick from.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	public class ContactPersonPageDto
	{
		public PersonDto PersonDto { get; set; }
		public List<SelectOptionDto<int>> ContactCompanies { get; set; }
	}
}
