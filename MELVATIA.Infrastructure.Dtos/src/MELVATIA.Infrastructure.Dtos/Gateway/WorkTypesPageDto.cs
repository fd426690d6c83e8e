namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Defines a page for a list of <see cref="WorkTypeLookupDto">WorkTypes</see>.
    /// </summary>
    public class WorkTypesPageDto : ListPageDto<WorkTypeLookupDto>
    {
    }
}
