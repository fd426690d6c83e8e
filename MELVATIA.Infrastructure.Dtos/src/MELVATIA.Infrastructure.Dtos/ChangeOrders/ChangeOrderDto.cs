/*
 * Wraps a change order and bases equality on ChangeOrderId alone, so two orders with the same id
 * but different other fields are equal.
 */
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.ChangeOrders
{
    public class ChangeOrderDto : ChangeOrderBase
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var itemToCompare = obj as ChangeOrderDto;

            if (itemToCompare == null)
            {
                return false;
            }

            return ChangeOrderId == itemToCompare.ChangeOrderId;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
