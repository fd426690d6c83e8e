/*
 * Adds no members to CountryBase and serves as its transfer type.
 */
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    public class CountryDto : CountryBase
    {

    }
}
