namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Base entity of a project's IECR.
/// </summary>
public class ProjectIECRBase
{
}
