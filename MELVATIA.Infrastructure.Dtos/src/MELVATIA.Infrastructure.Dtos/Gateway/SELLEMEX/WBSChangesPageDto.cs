/*
 * Pairs a WBS with its list of changes and the change orders and first update date that the
 * changes page shows beside them.
 */
using System;
using System.Collections.Generic;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX
{
    public class WBSChangesPageDto
    {
        public WBSDto Dto { get; set; }
        public List<WBSChangeDto> ChangeDtos { get; set; }

        public List<ChangeOrderDto> ChangeOrders { get; set; }
        public DateTime? FirstUpdateDate { get; set; }
    }
}
