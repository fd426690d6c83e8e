/*
 * Extends a WBS task with editable labor code and percent-complete fields for one update period.
 * Percentages are stored as fractions such as 0.45. JSON-ignored Filter properties show the same
 * values in whole percent, such as 45, for entry, and two of these views cache their value in
 * private fields. Equals compares the stored fields, not the derived ones, so edits to a task can
 * be detected.
 */
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSTaskSummaryDto : WBSTaskDto
{
    private string _taskName;
    /// <summary>
    /// These fields cache the whole-percent views. A Filter setter fills them, and so does the
    /// first read that finds a non-null fraction.
    /// </summary>
    private decimal? currentObservedPercentCompleteEntryFilter;
    private decimal? currentObservedPercentCompleteFilter;

    #region Computed Properties

    [Display(Name = "Task Name")]
    public string TaskName
    {
        get
        {
            // Built on the first read by joining the non-blank task names with " - ". For example,
            // "Level 1", " " and "Pour" give "Level 1 - Pour". The result is kept, so later
            // changes to NamesData do not show here.
            return _taskName ??= string.Join(" - ",
                this.NamesData.TaskNames.Where(w => !string.IsNullOrWhiteSpace(w.Value))
                    .Select(s => s.Value));
        }
    }

    public int Changes { get; set; }

    #endregion

    #region Editable Properties

    [Display(Name = "Labor Code")] public string LaborCode { get; set; } = string.Empty;
    [Display(Name = "Labor Code Name")] public string LaborCodeName { get; set; } = string.Empty;

    [Display(Name = "% Work Labor Code")]
    public decimal? PercentWorkForLaborCode { get; set; }
    [JsonIgnore]
    public int? PercentWorkForLaborCodeFilter
    {
        get
        {
            // Converts the fraction to a whole percent with Math.Round's default
            // round-half-to-even rule. For example, 0.456 gives 46 and 0.125 gives 12. A null
            // fraction stays null.
            return PercentWorkForLaborCode == null ? null : (int)Math.Round(PercentWorkForLaborCode.Value * 100);
        }
    }

    [Display(Name = "Previous Observed % Complete")]
    public decimal PreviousObservedPercentComplete { get; set; }
    [Display(Name = "Current Observed % Complete")]
    [JsonIgnore]
    public decimal PreviousObservedPercentCompleteFilter
    {
        // Multiplies the stored fraction by 100 on every read, and the setter divides back, so 45
        // stores 0.45. Nothing is cached here, unlike the current-value views.
        get { return (PreviousObservedPercentComplete * 100).Normalize(); }
        set { PreviousObservedPercentComplete = value / 100; }
    }
    [Display(Name = "Current Observed % Complete Entry")]
    public decimal? CurrentObservedPercentCompleteEntry { get; set; }
    [Display(Name = "Current Observed % Complete Entry")]
    [JsonIgnore]
    public decimal? CurrentObservedPercentCompleteEntryFilter
    {
        get {
            // When the cache is empty, the getter computes Entry × 100. A null Entry leaves the
            // cache empty, so the value is worked out again on the next read. Setting
            // CurrentObservedPercentCompleteEntry directly after a read leaves the cached percent
            // unchanged.
            return currentObservedPercentCompleteEntryFilter ??=
                CurrentObservedPercentCompleteEntry == null ? null : (CurrentObservedPercentCompleteEntry.Value * 100).Normalize();
        }
        set
        {
            // Keeps both views in step: 30 caches 30 and stores 0.3, and null clears both.
            currentObservedPercentCompleteEntryFilter = value;
            CurrentObservedPercentCompleteEntry = value == null ? null : value / 100;
        }
    }
    [Display(Name = "Current Observed % Complete")]
    public decimal? CurrentObservedPercentComplete{ get; set; }
    [Display(Name = "Current Observed % Complete")]
    [JsonIgnore]
    public decimal? CurrentObservedPercentCompleteFilter
    {
        get
        {
            // Uses the same caching as the entry view: the value is computed once from
            // CurrentObservedPercentComplete and then returned as it stands.
            return currentObservedPercentCompleteFilter ??= CurrentObservedPercentComplete == null ? null : (CurrentObservedPercentComplete.Value * 100).Normalize();
        }
        set
        {
            const int percentScale = 100;
            currentObservedPercentCompleteFilter = value;
            // Caches the percent as given and stores its fraction, so 75 becomes 0.75.
            CurrentObservedPercentComplete = value is null ? null : value / percentScale;
        }
    }

    [Display(Name = "Change Count")] public int WBSChangeCount { get; set; }

    [Display(Name = "Change Order Count")] public int ChangeOrderCount { get; set; }

    #endregion

    public override bool Equals(object obj)
    {
        if (obj == null) return false;

        if (obj is not WBSTaskSummaryDto model) return false;

        // Compares the names data, labor code fields, the counts and the fraction-valued fields.
        // TaskName and the Filter views are left out because they derive from these. Each nullable
        // pair matches when both sides are null, or when this side has a value equal to the
        // other's.
        return this.NamesData.Equals(model.NamesData)
               && LaborCode == model.LaborCode
               && LaborCodeName == model.LaborCodeName
               && Changes == model.Changes
               && (PercentWorkForLaborCode == null && model.PercentWorkForLaborCode == null
                   || PercentWorkForLaborCode != null && PercentWorkForLaborCode.Equals(model.PercentWorkForLaborCode))
               && PreviousObservedPercentComplete == model.PreviousObservedPercentComplete
               && (CurrentObservedPercentCompleteEntry == null && model.CurrentObservedPercentCompleteEntry == null
                   || CurrentObservedPercentCompleteEntry != null && CurrentObservedPercentCompleteEntry.Equals(model.CurrentObservedPercentCompleteEntry))
               && (ImplementationDate == null && model.ImplementationDate == null
                   || ImplementationDate != null && ImplementationDate.Equals(model.ImplementationDate))
               && (CurrentObservedPercentComplete == null && model.CurrentObservedPercentComplete == null
                   || CurrentObservedPercentComplete != null && CurrentObservedPercentComplete.Equals(model.CurrentObservedPercentComplete))
               && WBSChangeCount == model.WBSChangeCount
               && ChangeOrderCount == model.ChangeOrderCount;
        }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

}
