namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// Title Data Transfer Object.  Inherits from the <see cref="Model.Title"/>
    /// </summary>
    public class TitleDto : Model.Title
    {
    }
}
