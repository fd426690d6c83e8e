using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Base entity of a project's SELLEMEX (progress tracking) data.
/// </summary>
public class ProjectBase
{
    /// <summary>
    /// Gets or sets the project id.
    /// </summary>
    public int ProjectId { get; set; }

    /// <summary>
    /// Gets or sets the subsidiary id.
    /// </summary>
    public int SubsidiaryId { get; set; }

    /// <summary>
    /// Gets or sets the division id.
    /// </summary>
    public int DivisionId { get; set; }

    /// <summary>
    /// Gets or sets whether the project uses SELLEMEX.
    /// </summary>
    public bool UseSELLEMEX { get; set; }

    /// <summary>
    /// Gets or sets the first update date.
    /// </summary>
    public DateTime? FirstUpdateDate { get; set; }

    /// <summary>
    /// Gets or sets the serialized settings.
    /// </summary>
    public ProjectData Data { get; set; }
}
