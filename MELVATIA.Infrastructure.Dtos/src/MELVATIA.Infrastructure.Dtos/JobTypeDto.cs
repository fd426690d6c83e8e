using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// JobType Data Transfer Object.  Inherits common audit properties from the <see cref="JobTypeBase"/>
    /// </summary>
    public class JobTypeDto : JobTypeBase
    {
    }
}
