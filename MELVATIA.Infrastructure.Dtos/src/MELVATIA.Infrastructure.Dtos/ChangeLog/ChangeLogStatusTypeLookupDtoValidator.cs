/*
 * Uses FluentValidation to reject a lookup whose ChangeLogStatusTypeId is empty, meaning null or
 * its type's default value such as zero.
 */
using MELVATIA.Model;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogStatusTypeLookupDtoValidator : AbstractValidator<ChangeLogStatusTypeLookupDto>
    {
        public ChangeLogStatusTypeLookupDtoValidator()
        {
            RuleFor(x => x.ChangeLogStatusTypeId).NotEmpty().WithMessage("Change Order Status Mapping is required.");
        }
    }
}
