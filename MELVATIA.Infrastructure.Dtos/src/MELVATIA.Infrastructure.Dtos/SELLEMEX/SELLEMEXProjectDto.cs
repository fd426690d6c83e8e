/*
 * Holds a project summary: its number, name, id, progress, new BLHB, productivity differential,
 * update date, status and current composite rate record.
 */
using System;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SellemexProjectDto
    {
        public string ProjectNumber { get; set; }
        public string ProjectName { get; set; }
        public int IdProject { get; set; }
        public decimal? PercentComplete { get; set; }
        public decimal? newBLHB { get; set; }
        public decimal? ProductivityDifferential { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string Status { get; set; }
        public SELLEMEXCurrentCompositeRatesDto CompositeRate { get; set; }
    }
}
