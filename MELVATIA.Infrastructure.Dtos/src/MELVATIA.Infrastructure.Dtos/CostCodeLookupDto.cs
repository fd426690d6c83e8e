/*
 * Extends the cost code lookup base with display fields and state flags. It defines equality over
 * settings, data, name, active state, mapping and code, and adds a validator whose rules depend on
 * CodeType.
 */
using System.ComponentModel.DataAnnotations;

using MELVATIA.Model;
using MELVATIA.Model.Enums;

using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos
{
    public class CostCodeLookupDto : CostCodeLookupBase
    {
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        [Display(Name = "Cost Code Mapped To")]
        public string CostCodeName { get; set; }

        public AuditFieldsDto AuditFieldsDto { get; set; }

        public bool IsUpdated { get; set; }

        public bool IsLocked { get; set; }

        public override bool Equals(object obj)
        {
            // No separate null check is needed: a null or differently typed argument makes the
            // cast null, and the method returns false.
            CostCodeLookupDto inputObj = obj as CostCodeLookupDto;
            if (inputObj != null)
            {
                // ChartSettings and Data follow one pattern: null here requires null there, and
                // otherwise the value's own Equals decides.
                if (ChartSettings == null && inputObj.ChartSettings != null)
                {
                    return false;
                }
                else if (ChartSettings != null && !ChartSettings.Equals(inputObj.ChartSettings))
                {
                    return false;
                }

                if (Data == null && inputObj.Data != null)
                {
                    return false;
                }
                else if (Data != null && !Data.Equals(inputObj.Data))
                {
                    return false;
                }

                // CostCodeName, AuditFieldsDto, IsUpdated, IsLocked and CodeType are not compared,
                // and Code is compared without IfNullThenEmptyString.
                return
                    inputObj.Name.IfNullThenEmptyString() == Name.IfNullThenEmptyString() &&
                    inputObj.IsActive == IsActive &&
                    inputObj.CostCodeId == CostCodeId &&
                    inputObj.Code == Code;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class CostCodeLookupDtoValidator : AbstractValidator<CostCodeLookupDto>
    {
        public CostCodeLookupDtoValidator()
        {
            RuleFor(x => x.Code).NoSpaces("Code must NOT contain any spaces.");
            // A NOT_ASSIGNED code with an empty Name must be mapped through CostCodeId.
            When(x => string.IsNullOrEmpty(x.Name) && x.CodeType == CodeTypeEnum.NOT_ASSIGNED, () =>
            {
                RuleFor(x => x.CostCodeId).NotNull().WithMessage("Name or Cost Code Mapping is required.");
            });

            When(x => x.CodeType == CodeTypeEnum.NACS, () =>
            {
                // These guards test only null or empty, so a whitespace-only Name or Code passes
                // even though NotEmpty alone would reject it.
                When(x => string.IsNullOrEmpty(x.Name), () =>
                {
                    RuleFor(x => x.Name).NotEmpty().WithMessage("Name is required.");
                });
                When(x => string.IsNullOrEmpty(x.Code), () =>
                {
                    RuleFor(x => x.Code).NotEmpty().WithMessage("Labor Code is required.");
                });
            });
        }
    }
}
