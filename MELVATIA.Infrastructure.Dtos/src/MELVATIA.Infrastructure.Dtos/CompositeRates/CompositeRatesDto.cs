/*
 * Wraps a list of composite rate entries so they can be sent as one object.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.CompositeRates
{
    public class CompositeRatesDto
    {
        public List<CompositeRateDto> CompositeRates { get; set; }
    }
}
