/*
 * Holds a WBS and a pending change to it for the WBS edit page, with lookup lists and editing
 * flags. Equality depends only on the WBS and the change, and the validator runs their own
 * validators before checking that each split task's BLHB equals the total of its split tasks.
 */
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX
{
    public class WBSPageDto
    {
        public WBSDto Dto { get; set; }
        public WBSChangeDto ChangeDto { get; set; }
        public bool IsReadonly { get; set; }
        public DateTime? FirstUpdateDate { get; set; }
        /// <summary>
        /// True only when FirstUpdateDate is set and falls before midnight today: yesterday gives
        /// true, any time today gives false, and null gives false.
        /// </summary>
        public bool IsAfterFirstUpdateDate {
            get {
                if (FirstUpdateDate != null)
                {
                    return FirstUpdateDate.Value < DateTime.Today;
                }
                else
                {
                    return false;
                }
            }
        }
        public IList<CostCodeLookupDto> LaborCodes { get; set; }
        public List<WBSUpdatePeriodSelectDto> WBSUpdatePeriods { get; set; }
        public List<ChangeOrderDto> ChangeOrders { get; set; }
        public bool HasSubmittedUpdatePeriod { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var other = obj as WBSPageDto;
            if (other != null)
            {
                // Rejects the case where exactly one side has a Dto or exactly one side has a
                // ChangeDto, so below a null Dto or ChangeDto means both are null and counts as a
                // match.
                if ((Dto == null && other.Dto != null) || (Dto != null && other.Dto == null) ||
                    (ChangeDto == null && other.ChangeDto != null) || (ChangeDto != null && other.ChangeDto == null))
                {
                    return false;
                }

                return ((Dto == null || Dto.Equals(other.Dto)) &&
                    (ChangeDto == null || ChangeDto.Equals(other.ChangeDto)));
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


    public class WBSPageDtoValidator : AbstractValidator<WBSPageDto>
    {
        public WBSPageDtoValidator()
        {
            RuleFor(w => w.ChangeDto).SetValidator(new WBSChangeDtoValidator());
            RuleFor(w => w.Dto).SetValidator(new WBSDtoValidator());

            // The split rule runs only when ChangeDto, its Data and its Changes all exist and at
            // least one change is SplitFrom; any missing link makes the condition false.
            When(w => w.ChangeDto?.Data?.Changes?.Any(c => c.ChangeType == Model.SELLEMEX.Enums.WBSDataChangeTypeEnum.SplitFrom) ?? false, () =>
            {
                // For each SplitFrom change with a From task, From.BLHB must equal the summed BLHB
                // of page.Dto.WBSTasks whose EditingWSBParentTaskId is From.WBSTaskId: 100 split
                // into 60 and 40 passes, into 60 and 30 fails.
                RuleForEach(r => r.ChangeDto.Data.Changes)
                    .Where(w => w.ChangeType == Model.SELLEMEX.Enums.WBSDataChangeTypeEnum.SplitFrom && w.From != null)
                    .Must((page, change) =>
                    {
                        var splitTasksBLHB = page.Dto.WBSTasks.Where(w => w.EditingWSBParentTaskId == change.From.WBSTaskId)
                                .Sum(s => s.BLHB);

                        Console.WriteLine($"{splitTasksBLHB} {change.From.BLHB}");
                        return change.From.BLHB == page.Dto.WBSTasks.Where(w => w.EditingWSBParentTaskId == change.From.WBSTaskId)
                                .Sum(s => s.BLHB);
                    }).WithMessage("Split tasks BLHB must add up to task being split.");


            });
        }
    }
}
