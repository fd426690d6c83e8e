/*
 * Carries one composite rates record together with the WBS update period options that can be
 * chosen with it.
 */
using MELVATIA.Infrastructure.Dtos.CompositeRates;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class CompositeRatePageDto
{
    public CompositeRatesDto Dto { get; set; }
    public List<WBSUpdatePeriodSelectDto> WBSUpdatePeriods { get; set; }
}
