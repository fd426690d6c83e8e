/*
 * Holds accounting totals with an update time, a derived labor rate, and value equality based on
 * the three to-date totals.
 */
using MELVATIA.Model.ElraNix;
using System;

namespace MELVATIA.Infrastructure.Dtos.ElraNix;

public class AccountingDto : AccountingBase
{
    public DateTimeOffset? UpdatedAt { get; set; }

    /// <summary>
    /// Labor cost divided by labor hours, or 0 when either value is null or hours are not positive;
    /// for example, 5000 over 40 hours gives 125.
    /// </summary>
    public decimal CurrentCompositeRate =>
        TotalLaborCostIncurredToDate is not null &&
        TotalLaborHoursToDate is not null &&
        TotalLaborHoursToDate > 0 ?
            (decimal)TotalLaborCostIncurredToDate / (decimal)TotalLaborHoursToDate :
            0;

    /// <summary>
    /// UpdatedAt and the derived rate are ignored; two instances are equal when all three totals
    /// match, and null labor totals count as equal to each other.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null) return false;

        if (obj is AccountingDto val)
        {
            if (TotalCostToDate == val.TotalCostToDate &&
                TotalLaborCostIncurredToDate == val.TotalLaborCostIncurredToDate &&
                TotalLaborHoursToDate == val.TotalLaborHoursToDate)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
