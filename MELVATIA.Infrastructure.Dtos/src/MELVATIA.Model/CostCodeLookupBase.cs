/*
 * Holds one company's cost code lookup row: its name, code and code type, an optional id of the
 * cost code it maps to, a sort order, chart settings, and a CostCodeLookupData object holding its
 * ASTM2 codes.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Common.OwnedTypes;
using MELVATIA.Model.Enums;
using MELVATIA.Model.SerializedObjects;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a cost code lookup.
/// </summary>
public class CostCodeLookupBase
{
    public int CostCodeLookupId { get; set; }

    public int CompanyId { get; set; }

    [Display(Name = "Name")]
    public string Name { get; set; }

    [Display(Name = "Code")]
    public string Code { get; set; }

    /// <summary>
    /// An unset value stays at the enum's default of 0, which is NOT_ASSIGNED.
    /// </summary>
    public CodeTypeEnum CodeType { get; set; }

    [Display(Name = "Cost Code Mapped To")]
    public int? CostCodeId { get; set; }

    [Display(Name = "Sort Order")]
    public int? SortOrder { get; set; }

    public ChartSettings ChartSettings { get; set; }

    public CostCodeLookupData Data { get; set; }
}
