using MELVATIA.Common.SerializedObjects;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// RoleObj
    /// </summary>
    /// <seealso cref="MELVATIA.Common.SerializedObjects.RoleData" />
    public class RoleDataDto : RoleData
    {
    }
}
