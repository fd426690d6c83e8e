/*
 * Extends a composite rate with its creation time and optional percent deviations from IECR and
 * RECR.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.CompositeRates
{
    public class CompositeRateDto : CompositeRateBase
    {
        [Display(Name = "Percent Deviation from IECR")]
        public decimal? IECRDeviation { get; set; }

        [Display(Name = "Percent Deviation from RECR")]
        public decimal? RECRDeviation { get; set; }
        public DateTimeOffset CreatedDateTime { get; set; }
    }
}
