/*
 * Wraps a stored burn-down projection. It copies the fields from a database object and exposes the
 * JSON string in Data as a typed object that is deserialized on first use.
 */
using MELVATIA.Model.ElraNix;
using MELVATIA.Common;
using MELVATIA.Model.ElraNix.SerializedObjects;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Reports;

public class BurnDownProjectionDto : BurnDownProjection
{
    private BurnDownProjectionData dataObj;
    public BurnDownProjectionData DataObj
    {
        get
        {
            // The deserialized result is cached after the first read, so later changes to Data are
            // not reflected; if deserialization yields null, the next read tries again.
            if (this.dataObj == null)
            {
                this.dataObj = TextJsonSerializer.DeserializeJson<BurnDownProjectionData>(Data, null);
            }
            return this.dataObj;
        }
    }

    // Parameterless constructor
    public BurnDownProjectionDto()
    {
    }

    // Constructor that takes a db object and creates a dto out of it.
    public BurnDownProjectionDto(BurnDownProjection dbObj)
    {
        AuditFields = dbObj.AuditFields;
        BurnDownProjectionId = dbObj.BurnDownProjectionId;
        BurnDownProjectionType = dbObj.BurnDownProjectionType;
        CompanyId = dbObj.CompanyId;
        Data = dbObj.Data;
        IsDefault = dbObj.IsDefault;
        Name = dbObj.Name;
    }
}
