/*
 * Carries one company together with the country and governing district lists offered with it.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class CompanyPageDto
{
    public CompanyDto CompanyDto { get; set; }
    public List<CountryDto> Countries { get; set; }
    public List<GoverningDistrictDto> GoverningDistricts { get; set; }
}
