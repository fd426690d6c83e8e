/*
 * Bundles a project id with a list of composite rates and an update period date.
 */
using MELVATIA.Infrastructure.Dtos.CompositeRates;
using System;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXCalculationsDto
    {
        public int ProjectId { get; set; }
        public List<CompositeRateDto> CompositeRates { get; set; }

        public DateTime UpdatePeriodDate { get; set; }
    }
}
