/*
 * Carries one change log line between the form and the lower layers. It adds status, notes, a cost
 * code breakdown, selected proposals, tags and a linked change order to the shared base fields.
 * Equals compares the edited values field by field. It hands each list or object field to one of
 * the public helper methods, and each helper treats two nulls as equal and a single null as
 * different. IsBlankLine lets the validator recognise an untouched row. Notes, Histories, Removed
 * and the two data flags take no part in the comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogDto : ChangeLogBase
    {
        [Display(Name = "Status")]
        [Required(ErrorMessage = "{0} is required.")]
        public ChangeLogStatusTypeEnum CurrentStatus { get; set; }
        [Display(Name = "Status")]
        [Required(ErrorMessage = "{0} is required.")]
        public int CurrentStatusLookupId { get; set; }
        /// <summary>
        /// Turns on the validator rule that requires SelectedProposals.
        /// </summary>
        public bool UseProposalData { get; set; }
        public bool UsePreContractData { get; set; }
        [Display(Name = "Customers")]
        public IList<int> SelectedProposals { get; set; }
        public bool Removed { get; set; }
        [Display(Name = "Enter New Note")]
        [StringLength(2000, ErrorMessage = "{0} must be < {1} characters.")]
        public string NewNote { get; set; }
        public List<ChangeLogCostCodeDto> ChangeLogCostCodes { get; set; }
        public List<ChangeLogNoteDto> Notes { get; set; }
        [Display(Name = "Change Order ID")]
        public ChangeOrderDto SelectedChangeOrder { get; set; }

        /// <summary>
        /// True only when the row has no work type (0), an empty or whitespace description, status
        /// None, and every cost, price and markup field null. NewNote, tags and cost codes are not
        /// checked, so a row holding only a note still counts as blank.
        /// </summary>
        public bool IsBlankLine
        {
            get
            {
                return WorkTypeLookupId == 0
                        && string.IsNullOrWhiteSpace(Description)
                        && CurrentStatus == ChangeLogStatusTypeEnum.None
                        && EstimatedLaborHours == null
                        && EstimatedLaborCost == null
                        && EstimatedCost == null
                        && SubmittedPrice == null
                        && MarkupDollars == null
                        && MarkupPercent == null;
            }
        }

        public List<EntityChangeTrackerDto> Histories { get; set; }
        [Display(Name = "Tags")]
        public IList<ProjectTagDto> ProjectTags { get; set; }

        /// <summary>
        /// Compares tags first, then the scalar fields, then the list and object fields through the
        /// helpers. Strings are compared with null treated as empty, so a null Description equals
        /// an empty one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                var item = obj as ChangeLogDto;

                if (item != null)
                {
                    // A tag mismatch returns before any other field is read.
                    if (!SelectedProjectTagsEqual(item.ProjectTags))
                    {
                        return false;
                    }

                    if (WorkTypeLookupId == item.WorkTypeLookupId
                        && Description.IfNullThenEmptyString() == item.Description.IfNullThenEmptyString()
                        && EstimatedCost == item.EstimatedCost
                        && EstimatedLaborCost == item.EstimatedLaborCost
                        && EstimatedLaborHours == item.EstimatedLaborHours
                        && ShowMarkupByPercent == item.ShowMarkupByPercent
                        && MarkupPercent == item.MarkupPercent
                        && MarkupDollars == item.MarkupDollars
                        && SubmittedPrice == item.SubmittedPrice
                        && CurrentStatus == item.CurrentStatus
                        && CurrentStatusLookupId == item.CurrentStatusLookupId
                        && ChangeLogReasonLookupId == item.ChangeLogReasonLookupId
                        && ChangeLogImpactLookupId == item.ChangeLogImpactLookupId
                        && UseEstimatedCostBreakdown == item.UseEstimatedCostBreakdown
                        && ChangeLogRequestedByLookupId == item.ChangeLogRequestedByLookupId
                        && ProposedChangeOrderNumber == item.ProposedChangeOrderNumber
                        && ChangeLogCostCodesEqual(item.ChangeLogCostCodes)
                        && SelectedProposalsIdsEquals(item.SelectedProposals)
                        && SelectedChangeOrderEquals(item.SelectedChangeOrder)
                        && NewNote.IfNullThenEmptyString() == item.NewNote.IfNullThenEmptyString())
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool SelectedProjectTagsEqual(IList<ProjectTagDto> projectTags)
        {
            if (ProjectTags == null && projectTags != null)
            {
                return false;
            }
            if (ProjectTags != null && projectTags == null)
            {
                return false;
            }
            if (ProjectTags == null && projectTags == null)
            {
                return true;
            }

            // Tags are matched on TagId and Name together, so the same id with a different name
            // counts as a change.
            var tagsSelected = projectTags.Select(s => new { s.TagId, s.Name });
            var tagsSelectedValue = ProjectTags.Select(s => new { s.TagId, s.Name });

            // ExceptBy acts as a set difference, and it runs in both directions, so order and
            // duplicates are ignored. For example, tag ids [1,1,2] equal [2,1].
            if (ProjectTags.ExceptBy(tagsSelected, x => new { x.TagId, x.Name }).Any())
            {
                return false;
            }
            if (projectTags.ExceptBy(tagsSelectedValue, x => new { x.TagId, x.Name }).Any())
            {
                return false;
            }

            return true;
        }

        public bool SelectedChangeOrderEquals(ChangeOrderDto itemSelected)
        {
            if (SelectedChangeOrder == null && itemSelected == null)
            {
                return true;
            }
            if (SelectedChangeOrder == null && itemSelected != null || SelectedChangeOrder != null && itemSelected == null)
            {
                return false;
            }

            // Relies on ChangeOrderDto.Equals, which compares only ChangeOrderId.
            return SelectedChangeOrder.Equals(itemSelected);
        }

        public bool SelectedProposalsIdsEquals(IList<int> selectedProposalIds)
        {
            if (selectedProposalIds == null && SelectedProposals == null)
            {
                return true;
            }
            if (selectedProposalIds == null && SelectedProposals != null || selectedProposalIds != null && SelectedProposals == null)
            {
                return false;
            }
            if (selectedProposalIds.Count != SelectedProposals.Count)
            {
                return false;
            }

            // Unlike the tag check, this comparison depends on order: [3,5] and [5,3] are
            // different.
            return selectedProposalIds.SequenceEqual(SelectedProposals);
        }

        /// <summary>
        /// Compares cost code breakdowns and skips any entry whose EstimatedCost is null on either
        /// side. Name, SortOrder and the other ids play no part; only CostCodeLookupId and
        /// EstimatedCost are read.
        /// </summary>
        public bool ChangeLogCostCodesEqual(List<ChangeLogCostCodeDto> items)
        {
            if (ChangeLogCostCodes == null && items == null)
            {
                return true;
            }
            if (ChangeLogCostCodes != null && items == null)
            {
                return false;
            }
            if (ChangeLogCostCodes == null && items != null)
            {
                return false;
            }

            var costCodes = ChangeLogCostCodes.Where(w => w.EstimatedCost != null);
            var costCodesChange = items.Where(w => w.EstimatedCost != null);

            // Every priced code on this side must appear in items with the same lookup id and the
            // same cost.
            foreach (var item in costCodes)
            {
                if (!costCodesChange.Any(w => w.CostCodeLookupId == item.CostCodeLookupId
                    && w.EstimatedCost == item.EstimatedCost))
                {
                    return false;
                }
            }

            // The reverse pass checks only the lookup id. Example: with this side {5: 100}, items
            // {5: 100, 7: null} is equal because 7 is filtered out, while items {5: 100, 7: 50} is
            // not because code 7 has no match here.
            foreach (var item in costCodesChange)
            {
                if (!costCodes.Any(w => w.CostCodeLookupId == item.CostCodeLookupId))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
