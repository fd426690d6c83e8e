using System.ComponentModel.DataAnnotations;
using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Base entity of a work breakdown structure task.
/// </summary>
public class WBSTaskBase
{
    /// <summary>
    /// Gets or sets the WBS task id.
    /// </summary>
    public int WBSTaskId { get; set; }

    /// <summary>
    /// Gets or sets the WBS id.
    /// </summary>
    public int WBSId { get; set; }

    /// <summary>
    /// Gets or sets the id of the parent task.
    /// </summary>
    public int? WBSParentTaskId { get; set; }

    /// <summary>
    /// Gets or sets the task number.
    /// </summary>
    public int WBSTaskNumber { get; set; }

    /// <summary>
    /// Gets or sets the labor code id.
    /// </summary>
    public int CostCodeLookupId { get; set; }

    /// <summary>
    /// Gets or sets whether the task is a bucket.
    /// </summary>
    public bool IsBucket { get; set; }

    /// <summary>
    /// Gets or sets the initial budgeted labor hours.
    /// </summary>
    [Display(Name = "BLHB")]
    public decimal? InitialBLHB { get; set; }

    /// <summary>
    /// Gets or sets the current budgeted labor hours.
    /// </summary>
    [Display(Name = "New BLHB")]
    public decimal BLHB { get; set; }

    /// <summary>
    /// Gets or sets the serialized level names.
    /// </summary>
    public WBSTaskNamesData NamesData { get; set; }
}
