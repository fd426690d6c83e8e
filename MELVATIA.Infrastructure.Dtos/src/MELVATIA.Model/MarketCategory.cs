namespace MELVATIA.Model;

/// <summary>
/// Market category entity.
/// </summary>
public class MarketCategory : MarketCategoryBase
{
}
