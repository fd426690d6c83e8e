using MELVATIA.Common;
using MELVATIA.Model.SerializedObjects;
using MELVATIA.Model.UserIdentity;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// RoleConfigurationLookup
    /// </summary>
    /// <seealso cref="MELVATIA.Model.UserIdentity.RoleConfigurationLookupBase" />
    public class RoleConfigurationLookupDto : RoleConfigurationLookupBase
    {
        private RoleConfigurationData? dataObj;

        /// <summary>
        /// This is a wrapper to the <see cref="RoleConfigurationLookupBase.Data"/> property.
        /// </summary>
        public RoleConfigurationData DataObj
        {
            get
            {
                // Deserialized from Data on first read, then cached, so later changes to Data are
                // not picked up. A null result is deserialized again on the next read.
                if (dataObj is null)
                {
                    dataObj = TextJsonSerializer.DeserializeJson<RoleConfigurationData>(Data)!;
                }
                return dataObj;
            }
        }
    }
}
