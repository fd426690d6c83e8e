/*
 * Extends the shared address type with display names for district, country and county, builds
 * formatted address strings, defines field-by-field equality, and pairs the type with a
 * FluentValidation validator. The display names feed the formatted strings but take no part in
 * Equals, which compares the ids instead.
 */
using MELVATIA.Common.OwnedTypes;

using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos
{
    public class AddressObjDto : AddressObjBase
    {
        public string GoverningDistrictName { get; set; }

        public string CountryName { get; set; }
        public string CountyName { get; set; }

        /// <summary>
        /// Example: City "Springfield", GoverningDistrictName "IL" and PostalCode "62701" give
        /// "Springfield, IL 62701". A null part becomes empty text, but its separators remain.
        /// </summary>
        public string FormattedCityStatePostal
        {
            get { return $"{City}, {GoverningDistrictName} {PostalCode}"; }
        }

        /// <summary>
        /// Address3 is left out here, although Equals compares it. With Address2 null, the
        /// interpolation leaves two spaces between Address1 and City.
        /// </summary>
        public string FormattedOneLineAddress
        {
            get { return $"{Address1} {Address2} {City}, {GoverningDistrictName} {PostalCode}"; }
        }

        /// <summary>
        /// Compare AddressObj Objects
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // An argument of any other type makes the cast null, so the method returns false.
            AddressObjDto inputObj = obj as AddressObjDto;
            if (inputObj != null)
            {
                // Strings go through IfNullThenEmptyString before comparing. Ids and coordinates
                // are compared directly, so coordinates must match exactly.
                return
                    inputObj.Address1.IfNullThenEmptyString() == Address1.IfNullThenEmptyString() &&
                    inputObj.Address2.IfNullThenEmptyString() == Address2.IfNullThenEmptyString() &&
                    inputObj.Address3.IfNullThenEmptyString() == Address3.IfNullThenEmptyString() &&
                    inputObj.City.IfNullThenEmptyString() == City.IfNullThenEmptyString() &&
                    inputObj.GoverningDistrictId == GoverningDistrictId &&
                    inputObj.CountryId == CountryId &&
                    inputObj.PostalCode.IfNullThenEmptyString() == PostalCode.IfNullThenEmptyString() &&
                    inputObj.CountyId == CountyId &&
                    inputObj.Latitude == Latitude &&
                    inputObj.Longitude == Longitude;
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

    public class AddressObjDtoValidator : AbstractValidator<AddressObjDto>
    {
        public AddressObjDtoValidator()
        {
            // CountryId must be non-empty, and the four text fields are limited to 200 characters
            // each.
            RuleFor(x => x.CountryId).NotEmpty().WithMessage("{PropertyName} is required.");
            RuleFor(x => x.Address1).MaximumLength(200).WithMessage("{PropertyName} must be < {MaxLength} characters.");
            RuleFor(x => x.Address2).MaximumLength(200).WithMessage("{PropertyName} must be < {MaxLength} characters.");
            RuleFor(x => x.Address3).MaximumLength(200).WithMessage("{PropertyName} must be < {MaxLength} characters.");
            RuleFor(x => x.City).MaximumLength(200).WithMessage("{PropertyName} must be < {MaxLength} characters.");
        }
    }
}
