/*
 * Holds the filters for a burn-down report, the changes a chart drill-down makes to them, and a
 * FluentValidation validator for the date range. SetFilter narrows or widens the id lists
 * according to BurnDownReportType, and ShowDrillUpButton reads those same lists to decide whether
 * a level can be undone, so the two must change together. Clear restores default selections,
 * ToString builds a one-line summary, and the Html members format numbers from the last run's
 * output value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Text.Json;
using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Model.Enums;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.Reports
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    public class BurnDownReportFiltersDto
    {
        public BurnDownReportPeriod Period { get; set; }
        public int CompanyId { get; set; }

        /// <summary>
        /// Each id list starts empty so SetFilter can clear and add to it directly.
        /// </summary>
        [Display(Name = "Divisions")]
        public IList<int?> DivisionIds { get; set; } = new List<int?>();
        [Display(Name = "Subsidiaries")]
        public IList<int?> SubsidiaryIds { get; set; } = new List<int?>();
        [Display(Name = "Start Date")]
        public DateTime? StartDate { get; set; }
        [Display(Name = "End Date")]
        public DateTime? EndDate { get; set; }

        [Display(Name = "Output Value")]
        public BurnDownReportOutputValue OutputValue { get; set; }

        [Display(Name = "Team Role")]
        public JobTypeEnum? JobTypeId { get; set; }

        // People
        [Display(Name = "People")]
        public IList<int?> AssigneeIds { get; set; } = new List<int?>();

        // Customer
        [Display(Name = "Customer")]
        public IList<int?> CustomerIds { get; set; } = new List<int?>();

        // Location
        [Display(Name = "States")]
        public IList<int?> GoverningDistrictIds { get; set; } = new List<int?>();
        [Display(Name = "Counties")]
        public IList<int?> CountyIds { get; set; } = new List<int?>();

        // Market
        [Display(Name = "Market Segments")]
        public IList<int?> MarketSegmentIds { get; set; } = new List<int?>();
        [Display(Name = "Market Categories")]
        public IList<int?> MarketCategoryIds { get; set; } = new List<int?>();

        public BurnDownReportTypeEnum BurnDownReportType { get; set; }

        #region Html

        /// <summary>
        /// Kept apart from OutputValue, so NumberFormat and NumberFormatSuffix depend on this value
        /// and not on the current OutputValue selection.
        /// </summary>
        public BurnDownReportOutputValue LastRunOutputValue { get; set; }

        public string LastRunFilterDtoString { get; set; }

        /// <summary>
        /// "c0" is .NET currency format and "n0" is grouped number format, both with no decimals;
        /// for example, 1234.5 shows as 1,235 under n0 in an en-US culture. Any value outside the
        /// listed cases falls back to currency.
        /// </summary>
        public string NumberFormat => LastRunOutputValue switch
        {
            BurnDownReportOutputValue.ContractValue => "c0",
            BurnDownReportOutputValue.TotalCost => "c0",
            BurnDownReportOutputValue.LaborHours => "n0",
            _ => "c0"
        };

        /// <summary>
        /// The leading space lets the suffix be appended straight after the formatted number, and
        /// only LaborHours gets one.
        /// </summary>
        public string NumberFormatSuffix => LastRunOutputValue switch
        {
            BurnDownReportOutputValue.ContractValue => "",
            BurnDownReportOutputValue.TotalCost => "",
            BurnDownReportOutputValue.LaborHours => " hrs",
            _ => ""
        };

        #endregion

        /// <summary>
        /// drillDown 1 with an id narrows the list for the current level to that id, -1 clears that
        /// level, and for segment and location any other value clears both levels. For example,
        /// MarketSegment at level 0 with drillDown 1 and id 7 gives MarketSegmentIds [7]. Then
        /// level 1 with id 3 gives MarketCategoryIds [3], and level 1 with drillDown -1 clears only
        /// the categories, so the segment stays [7]. Time and other types change nothing.
        /// </summary>
        public void SetFilter(int chartGroupLevel, int drillDown, int? id)
        {
            switch (BurnDownReportType)
            {
                case BurnDownReportTypeEnum.ProjectTeam:
                    AssigneeIds.Clear();
                    // Any call clears the list; a drillDown other than 1 or a null id leaves it
                    // empty.
                    if (drillDown == 1 && id.HasValue) { AssigneeIds.Add(id); }
                    break;
                case BurnDownReportTypeEnum.Customer:
                    CustomerIds.Clear();
                    if (drillDown == 1 && id.HasValue) { CustomerIds.Add(id); }
                    break;
                case BurnDownReportTypeEnum.MarketSegment:
                    // With |drillDown| == 1, a negative chartGroupLevel matches neither branch and
                    // leaves both lists unchanged.
                    if (Math.Abs(drillDown) == 1)
                    {
                        if (chartGroupLevel == 0)
                        {
                            MarketSegmentIds.Clear();
                            if (id.HasValue && drillDown == 1) { MarketSegmentIds.Add(id); }
                        }
                        else if (chartGroupLevel >= 1)
                        {
                            MarketCategoryIds.Clear();
                            if (id.HasValue && drillDown == 1) { MarketCategoryIds.Add(id); }
                        }
                    }
                    else
                    {
                        // A drillDown of 0 or beyond ±1 resets both levels at once.
                        MarketSegmentIds.Clear();
                        MarketCategoryIds.Clear();
                    }
                    break;
                case BurnDownReportTypeEnum.Location:
                    if (Math.Abs(drillDown) == 1)
                    {
                        if (chartGroupLevel == 0)
                        {
                            GoverningDistrictIds.Clear();
                            if (id.HasValue && drillDown == 1) { GoverningDistrictIds.Add(id); }
                        }
                        else if (chartGroupLevel >= 1)
                        {
                            CountyIds.Clear();
                            if (id.HasValue && drillDown == 1) { CountyIds.Add(id); }
                        }
                    }
                    else
                    {
                        GoverningDistrictIds.Clear();
                        CountyIds.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// ProjectTeam and Customer always show the button. Segment and location show it only while
        /// their second-level list is non-empty, which after SetFilter means a level-1 drill-down
        /// holds an id.
        /// </summary>
        public bool ShowDrillUpButton()
        {
            return BurnDownReportType switch
            {
                BurnDownReportTypeEnum.ProjectTeam => true,
                BurnDownReportTypeEnum.Customer => true,
                BurnDownReportTypeEnum.MarketSegment => MarketCategoryIds.Count > 0,
                BurnDownReportTypeEnum.Location => CountyIds.Count > 0,
                _ => false,
            };
        }

        #region Clear

        /// <summary>
        /// Restores default selections: Monthly, ContractValue and ProjectManager.
        /// BurnDownReportType, CompanyId and the LastRun fields are left unchanged. The
        /// null-conditional calls skip any list that was replaced with null.
        /// </summary>
        public void Clear()
        {
            Period = BurnDownReportPeriod.Monthly;

            DivisionIds?.Clear();
            SubsidiaryIds?.Clear();
            StartDate = null;
            EndDate = null;
            OutputValue = BurnDownReportOutputValue.ContractValue;

            JobTypeId = JobTypeEnum.ProjectManager;

            AssigneeIds?.Clear();
            CustomerIds?.Clear();
            GoverningDistrictIds?.Clear();
            CountyIds?.Clear();
            MarketSegmentIds?.Clear();
            MarketCategoryIds?.Clear();
        }

        #endregion

        #region ToString

        /// <summary>
        /// Returns a readable summary of the filters.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var result = new StringBuilder();

            // A missing StartDate is shown as today's date and a missing EndDate as "All"; short
            // dates follow the current culture.
            result.Append($"Time: ({(StartDate.HasValue ? StartDate.Value.ToShortDateString() : DateTime.Today.ToShortDateString())} - {(EndDate.HasValue ? EndDate.Value.ToShortDateString() : "All")})");

            result.Append("; Output: ");
            // An OutputValue outside these three cases leaves "Output: " with nothing after it.
            switch (OutputValue)
            {
                case BurnDownReportOutputValue.ContractValue:
                    result.Append("Contract/Bid Value");
                    break;
                case BurnDownReportOutputValue.TotalCost:
                    result.Append("Total");
                    break;
                case BurnDownReportOutputValue.LaborHours:
                    result.Append("Labor Hours");
                    break;
            }
            // Only ProjectTeam adds a part, the team role; the other listed types add nothing.
            switch (BurnDownReportType)
            {
                case BurnDownReportTypeEnum.ProjectTeam:
                    result.Append($"; Team Role: {JobTypeId.GetDisplayName()}");
                    break;
                case BurnDownReportTypeEnum.Time:
                    break;
                case BurnDownReportTypeEnum.Customer:
                    break;
                case BurnDownReportTypeEnum.MarketSegment:
                    break;
                case BurnDownReportTypeEnum.Location:
                    break;
            }

            return result.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Checks only the date order; a single missing bound passes.
    /// </summary>
    public class BurnDownReportFiltersDtoValidator : AbstractValidator<BurnDownReportFiltersDto>
    {
        public BurnDownReportFiltersDtoValidator()
        {
            // Runs only when EndDate is set, so an open-ended range is not compared.
            When(x => x.EndDate.HasValue,
                () =>
                {
                    RuleFor(x => x.StartDate).LessThanOrEqualTo(o => o.EndDate).WithMessage("{PropertyName} must be <= End Date.");
                }
            );

            // Mirrors the rule above, so with both dates set, an inverted range reports an error
            // on each property.
            When(x => x.StartDate.HasValue,
                () =>
                {
                    RuleFor(x => x.EndDate).GreaterThanOrEqualTo(o => o.StartDate).WithMessage("{PropertyName} must be >= Start Date.");
                }
            );
        }
    }
}
