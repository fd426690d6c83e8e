namespace MELVATIA.Model;

/// <summary>
/// Title entity.
/// </summary>
public class Title
{
}
