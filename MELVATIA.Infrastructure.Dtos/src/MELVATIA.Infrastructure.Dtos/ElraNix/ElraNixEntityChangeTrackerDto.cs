/*
 * Adds a customer id and a proposal number to the shared change-tracker record.
 */
namespace MELVATIA.Infrastructure.Dtos.ElraNix;

public class ElraNixEntityChangeTrackerDto : EntityChangeTrackerDto
{
    public int CustomerId { get; set; }
    public string? ProposalNumber { get; set; }
}
