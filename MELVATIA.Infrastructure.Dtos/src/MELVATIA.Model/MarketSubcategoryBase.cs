namespace MELVATIA.Model;

/// <summary>
/// Base entity of a market subcategory.
/// </summary>
public class MarketSubcategoryBase
{
}
