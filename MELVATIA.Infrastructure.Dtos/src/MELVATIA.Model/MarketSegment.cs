namespace MELVATIA.Model;

/// <summary>
/// Market segment entity.
/// </summary>
public class MarketSegment : MarketSegmentBase
{
}
