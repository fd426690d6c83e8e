/*
 * Validates a WBS before it is accepted: it must have at least one selected labor code, and each
 * task not marked deleted must use one of those codes and pass the per-task rules in
 * WBSTaskDtoValidator.
 */
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using FluentValidation;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSDtoValidator : AbstractValidator<WBSDto>
    {
        public const string LABOR_CODE_MESSAGE = "Labor Code must be selected on WBS.";

        public WBSDtoValidator() 
        {
            #region Task labor code

            // A task whose code is absent from the selection fails, and so does every task when
            // the selection is null, because the null-conditional chain yields null, not true.
            RuleForEach(f => f.WBSTasks)
            .Where(w =>!w.IsDeleted)
            .Must((f, m) => f.Data.CostCodeLookupIds?.Select(s => s.Value).ToList().Contains(m.CostCodeLookupId) == true)  
                .WithMessage(LABOR_CODE_MESSAGE);

            //Must have at least 1 Labor Code that's selected on WBS screen
            RuleFor(f => f.Data.CostCodeLookupIds)
                .NotNull()
                .Must(m => m?.Count > 0)
                .WithMessage("At least one labor code must be selected.");



            #endregion

            RuleForEach(f => f.WBSTasks)
                .Where(w => !w.IsDeleted)
                .SetValidator(f => new WBSTaskDtoValidator());
        }
    }

}
