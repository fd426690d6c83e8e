namespace MELVATIA.Model.ZENVIVIO;

/// <summary>
/// Base entity of a project's ZENVIVIO (financial review) data.
/// </summary>
public class ProjectBase
{
    /// <summary>
    /// Gets or sets the project id.
    /// </summary>
    public int ProjectId { get; set; }
}
