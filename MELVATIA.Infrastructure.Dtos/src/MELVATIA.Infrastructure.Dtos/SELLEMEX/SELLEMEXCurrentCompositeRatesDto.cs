/*
 * Holds one current composite rate record: its id, the rate, and an optional gain or fade value.
 */
namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXCurrentCompositeRatesDto
    {
        public int IdCurrentCompositeRate { get; set; }
        public decimal CompositeRate { get; set; }
        public decimal? EndOfJobProjectedLaborCostGainFadeFromOriginalEstimate { get; set; }
    }
}
