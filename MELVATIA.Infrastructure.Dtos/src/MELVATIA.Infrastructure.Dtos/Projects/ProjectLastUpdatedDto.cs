/*
 * Pairs a last-updated timestamp, including its offset, with an entity name.
 */
namespace MELVATIA.Infrastructure.Dtos.Projects;

public class ProjectLastUpdatedDto
{
    public DateTimeOffset LastUpdated { get; set; }
    public string EntityName { get; set; }
}
