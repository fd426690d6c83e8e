/*
 * Extends the company base with audit details, flags and a typed view of the JSON settings string.
 * CompanySettingsDataObj deserializes that string on first read and keeps the object. Equals
 * compares the raw string, the typed object and the other company fields.
 */
using System.ComponentModel.DataAnnotations;

using MELVATIA.Common;
using MELVATIA.Common.SerializedObjects;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos
{
    public class CompanyDto : CompanyBase
    {
        /// <summary>
        /// Cache for the typed settings. Null means either not yet deserialized or no settings.
        /// </summary>
        private CompanySettingsData companySettingsDataDto = null;
        public AuditFieldsDto AuditFieldsDto { get; set; }

        public CompanySettingsData CompanySettingsDataObj
        {
            get
            {
                // Deserializes only while the cache is empty and the string has text. Once an
                // object is cached, later changes to the CompanySettingsData string are not
                // reflected, and a blank string keeps returning null.
                if (companySettingsDataDto == null && !string.IsNullOrWhiteSpace(CompanySettingsData))
                {
                    companySettingsDataDto = CompanySettingsData.DeserializeJson<CompanySettingsData>();
                }

                return companySettingsDataDto;
            }

            set
            {
                // Replaces only the cached object and leaves the CompanySettingsData string
                // unchanged.
                companySettingsDataDto = value;
            }
        }

        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        public bool IsUpdated { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            CompanyDto inputObj = obj as CompanyDto;
            if (inputObj != null)
            {
                bool companySettingsDataDtoEquals = true;
                // Reading CompanySettingsDataObj on both sides may deserialize their strings. The
                // static Equals returns true when both objects are null and otherwise uses the
                // settings type's Equals. With no string and no object on this side, the check is
                // skipped.
                if (!string.IsNullOrEmpty(CompanySettingsData) || CompanySettingsDataObj != null)
                {
                    companySettingsDataDtoEquals = Equals(CompanySettingsDataObj, inputObj.CompanySettingsDataObj);
                }

                // CompanySettingsData is compared raw, unlike the other strings, so null and ""
                // differ. AuditFieldsDto and IsUpdated take no part.
                return inputObj.Name.IfNullThenEmptyString() == Name.IfNullThenEmptyString() &&
                        inputObj.IsActive == IsActive &&
                        inputObj.Address.IfNullThenEmptyString() == Address.IfNullThenEmptyString() &&
                        inputObj.Address2.IfNullThenEmptyString() == Address2.IfNullThenEmptyString() &&
                        inputObj.City.IfNullThenEmptyString() == City.IfNullThenEmptyString() &&
                        inputObj.CompanySettingsData == CompanySettingsData &&
                        inputObj.CountryId == CountryId &&
                        inputObj.Logo.IfNullThenEmptyString() == Logo.IfNullThenEmptyString() &&
                        inputObj.MaxNumberOfDivisions == MaxNumberOfDivisions &&
                        inputObj.MaxNumberOfSubsidiaries == MaxNumberOfSubsidiaries &&
                        inputObj.MaxNumberOfUsers == MaxNumberOfUsers &&
                        inputObj.Phone.IfNullThenEmptyString() == Phone.IfNullThenEmptyString() &&
                        inputObj.GoverningDistrictId == GoverningDistrictId &&
                        inputObj.Website.IfNullThenEmptyString() == Website.IfNullThenEmptyString() &&
                        inputObj.ZipCode.IfNullThenEmptyString() == ZipCode.IfNullThenEmptyString() &&
                        inputObj.SellemexCompanyId == SellemexCompanyId &&
                        companySettingsDataDtoEquals;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
