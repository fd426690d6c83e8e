namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// Version Data Transfer Object.  Inherits from the <see cref="MELVATIA.Model.Version"/>
    /// </summary>
    public class VersionDto : MELVATIA.Model.Version
    {
    }
}
