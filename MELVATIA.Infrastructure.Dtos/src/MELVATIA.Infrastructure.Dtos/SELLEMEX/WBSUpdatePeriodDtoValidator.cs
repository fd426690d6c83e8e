/*
 * Builds the rules for a whole update period. When percent complete is on, range rules apply to
 * the tasks, and when accounting hours is on, labor code rules apply to the labor codes. When that
 * part's status is Submitted, the stricter submit rules also run on the same items. The draft
 * rules apply whatever the status, so a submitted period gets both sets.
 */
using MELVATIA.Model.SELLEMEX.Enums;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSUpdatePeriodDtoValidator : AbstractValidator<WBSUpdatePeriodDto>
{
    public WBSUpdatePeriodDtoValidator()
    {
        ValidateForPercentComplete();
        // For example, in a submitted percent-complete period, a task whose entry percent reads
        // 150 and whose current percent is null fails twice: once on the range rule and once on
        // the required rule.
        When(x => x.IsPercentComplete && x.PercentCompleteStatus == WBSStatusEnum.Submitted, () =>
        {
            ValidateSubmitForPercentComplete();
        });

        ValidateForAccountingHours();
        When(x => x.IsAccountingHours && x.AccountingHoursStatus == WBSStatusEnum.Submitted, () =>
        {
            ValidateSubmitForAccountingHours();
        });
    }

    private void ValidateForPercentComplete()
    {
        When(x => x.IsPercentComplete, () =>
        {
            RuleForEach(x => x.Tasks)
                .SetValidator(x => new WBSTaskSummaryValidator());
        });
    }

    private void ValidateSubmitForPercentComplete()
    {
        When(x => x.IsPercentComplete, () =>
        {
            RuleForEach(x => x.Tasks)
                .SetValidator(x => new WBSTaskSummarySubmitValidator());
        });
    }

    private void ValidateForAccountingHours()
    {
        When(x => x.IsAccountingHours, () =>
        {
            RuleForEach(x => x.LaborCodes)
                .SetValidator(x => new LaborCodeSummaryValidator());
        });
    }

    private void ValidateSubmitForAccountingHours()
    {
        When(x => x.IsAccountingHours, () =>
        {
            RuleForEach(x => x.LaborCodes)
                .SetValidator(x => new LaborCodeSummarySubmitValidator());
        });
    }
}
