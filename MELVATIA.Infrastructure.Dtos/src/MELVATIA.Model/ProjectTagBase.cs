namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project tag.
/// </summary>
public class ProjectTagBase
{
    public int ProjectTagId { get; set; }

    public int ProjectId { get; set; }

    /// <summary>
    /// Nullable, so a project tag need not belong to a change log.
    /// </summary>
    public int? ChangeLogId { get; set; }

    public int TagId { get; set; }
}
