/*
 * Represents one selectable update period with its label, id, implementation date, and disabled
 * and locked flags.
 */
using System;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSUpdatePeriodSelectDto
{
    public string Text { get; set; }
    public int WBSUpdatePeriodId { get; set; }
    public DateTime ImplementationDate { get; set; }
    public bool IsDisabled { get; set; }
    public bool IsUpdatePeriodLocked { get; set; }
}
