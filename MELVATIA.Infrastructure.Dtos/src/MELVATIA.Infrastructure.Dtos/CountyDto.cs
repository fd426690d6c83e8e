/*
 * Adds no members to CountyBase and serves as its transfer type.
 */
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    public class CountyDto : CountyBase
    {

    }
}
