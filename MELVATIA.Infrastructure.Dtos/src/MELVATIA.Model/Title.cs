namespace MELVATIA.Model;

/// <summary>
/// Title entity.
/// </summary>
public class Title
{
    public int Id { get; set; }

    public string Name { get; set; }
}
