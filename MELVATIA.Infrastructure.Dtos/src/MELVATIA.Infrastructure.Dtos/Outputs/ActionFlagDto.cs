/*
 * Pairs a flag type with its project line items; the list starts empty rather than null.
 */
using MELVATIA.Infrastructure.Dtos.Enums;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Outputs;
public class ActionFlagDto
{
    public ActionFlagType Type { get; set; }
    public List<ActionFlagLineItemDto> LineItems { get; set; } = new();
}
