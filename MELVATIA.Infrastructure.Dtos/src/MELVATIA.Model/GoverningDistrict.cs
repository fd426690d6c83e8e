namespace MELVATIA.Model;

/// <summary>
/// Governing district entity.
/// </summary>
public class GoverningDistrict : GoverningDistrictBase
{
}
