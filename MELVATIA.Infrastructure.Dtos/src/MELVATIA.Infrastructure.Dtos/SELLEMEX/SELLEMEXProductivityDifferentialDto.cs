/*
 * Has the same shape as the labor code variant: an implementation date, a project id and a WBS
 * summary sheet.
 */
using System;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXProductivityDifferentialDto
    {
        public DateTime ImplementationDate { get; set; }
        public int ProjectId { get; set; }
        public WBSSummarySheetDto WBSSummarySheet { get; set; }
    }
}
