/*
 * Exposes the inherited market subcategory fields as a DTO, adding no members.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.Market
{
    public class MarketSubcategoryDto : MarketSubcategoryBase
    {
    }
}
