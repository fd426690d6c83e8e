using System.ComponentModel.DataAnnotations;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    /// <summary>
    /// Data Transform Object for bid lost reason
    /// </summary>
    public class BidLostReasonLookupDto
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int BidLostReasonId { get; set; }

        /// <summary>
        /// Gets or Sets ProposalLostReasonName
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets parent bid lost reason id
        /// </summary>
        [Display(Name = "Bid Lost Reason Mapped To")]
        public int? BidLostReasonParentId { get; set; }

        /// <summary>
        /// Gets or Sets parent bid lost reason
        /// </summary>
        [Display(Name = "Bid Lost Reason Mapped To")]
        public string ParentReason { get; set; }

        /// <summary>
        /// Gets or Sets show in chart flag
        /// </summary>
        [Display(Name = "Show In Chart")]
        public bool ShowInChart { get; set; }

        /// <summary>
        /// Gets or Sets bid Lost Reason Description
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Gets or Sets Audit Fields
        /// </summary>
        public AuditFieldsDto AuditFieldsDto { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }
    }
}
