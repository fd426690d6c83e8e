using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// GoverningDistrict Data Transfer Object.  Inherits common audit properties from the <see cref="GoverningDistrictBase"/>
    /// </summary>
    public class GoverningDistrictDto : GoverningDistrictBase
    {
    }
}
