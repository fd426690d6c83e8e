namespace MELVATIA.Model;

/// <summary>
/// Version entity.
/// </summary>
public class Version
{
}
