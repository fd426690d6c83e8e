/*
 * Holds a project's SELLEMEX link state along with fetched figures. Equals looks only at the
 * not-in-SELLEMEX flag and the chosen SELLEMEX project id. Changes to the number, name, date or
 * numeric figures therefore never make two instances unequal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class SELLEMEXDetailsDto
    {
        public int ProjectId { get; set; }
        [Display(Name = "This Project is NOT in SELLEMEX®.")]
        public bool SellemexProjectNotInSELLEMEX { get; set; }
        [Display(Name = "SELLEMEX® Project")]
        public int? SellemexProjectID { get; set; }
        public string SellemexProjectNumber { get; set; }
        public string SellemexProjectName { get; set; }
        public DateTime? SellemexDataAsOfDate { get; set; }
        public double? PercentComplete { get; set; }
        public double? WBSHours { get; set; }
        public double? CompositeRate { get; set; }
        public double? ProductivityDifferential { get; set; }
        public decimal? EndOfJobProjectedLaborCostGainFadeFromOriginalEstimate { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var p = obj as SELLEMEXDetailsDto;
            if (p != null)
                return ((p.SellemexProjectNotInSELLEMEX == this.SellemexProjectNotInSELLEMEX) && (p.SellemexProjectID == this.SellemexProjectID));
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
