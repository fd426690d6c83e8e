/*
 * List page of person records, adding no members of its own.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	public class ContactPeoplePageDto : ListPageDto<PersonDto>
	{
	}
}
