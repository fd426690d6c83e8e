/*
 * Plain data shape pairing a project's identity, leader names and implementation date with a list
 * of labor code entries; it holds no logic.
 */
using System;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSPercentCompleteDownloadDto
    {
        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectNumber { get; set; }
        public string LeadProjectManagerFullName { get; set; }
        public string FieldLeaderFullName { get; set; }
        public DateTime ImplementationDate { get; set; }
        public List<CostCodeLookupDto> LaborCodes { get; set; }
    }
}
