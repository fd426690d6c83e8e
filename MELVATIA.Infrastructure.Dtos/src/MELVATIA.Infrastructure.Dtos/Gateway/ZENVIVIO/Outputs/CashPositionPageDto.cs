using MELVATIA.Infrastructure.Dtos.Outputs;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ZENVIVIO.Outputs
{
    /// <summary>
    /// DTO used with the Cash Position outputs page
    /// </summary>
    public class CashPositionPageDto
    {
        /// <summary>
        /// The filter lists that will populate the display fiilters dropdowns
        /// </summary>
        public OutputsFilterListsDto ListsDto { get; set; }

        /// <summary>
        /// Gets or sets the CashPosition DTO
        /// </summary>
        public LineChartsDto<DateTime> Dto { get; set; }
    }
}
