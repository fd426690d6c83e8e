/*
 * Gives a financial line item value equality over its four figures.
 */
using MELVATIA.Common.SerializedObjects;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class FinancialLineItemDto : FinancialLineItemData
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var item = obj as FinancialLineItemDto;
            if (item != null)
            {
                // TotalValue, Cost, LaborCost and LaborHours must all match, so two rows with
                // different LineItemName or LineItemType still compare equal.
                return (item.TotalValue == TotalValue
                    && item.Cost == Cost
                    && item.LaborCost == LaborCost
                    && item.LaborHours == LaborHours);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
