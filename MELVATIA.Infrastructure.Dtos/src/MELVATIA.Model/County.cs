namespace MELVATIA.Model;

/// <summary>
/// County entity.
/// </summary>
public class County : CountyBase
{
}
