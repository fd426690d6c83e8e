namespace MELVATIA.Model;

/// <summary>
/// Base entity of a job type.
/// </summary>
public class JobTypeBase
{
}
