namespace MELVATIA.Model;

/// <summary>
/// Base entity of a country.
/// </summary>
public class CountryBase
{
}
