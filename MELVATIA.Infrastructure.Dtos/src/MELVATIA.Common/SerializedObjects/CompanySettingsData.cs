/*
 * Holds a company's settings. Its value equality covers the proposal and calculation choices and
 * the on/off state of each module and working day.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Common.Enums;

namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// Serialized settings of a company.
/// </summary>
public class CompanySettingsData
{
    [Display(Name = "Multiple Proposals")]
    public MultipleProposalTypeEnum MultipleProposalTypeId { get; set; }

    [Display(Name = "Change Log Calculation")]
    public ChangeLogCalculationTypeEnum ChangeLogCalculationType { get; set; }

    public Dictionary<ModulesEnum, ModuleData> Modules { get; set; }

    public List<WorkingDayData> WorkingDays { get; set; }

    /// <summary>
    /// Modules are compared after sorting by key, using only IsActive, so dictionary insertion
    /// order is ignored and a null dictionary equals an empty one. Working days are compared by
    /// position, so the same flags in a different order are not equal.
    /// </summary>
    public override bool Equals(object obj) => obj is CompanySettingsData other
        && other.MultipleProposalTypeId == MultipleProposalTypeId
        && other.ChangeLogCalculationType == ChangeLogCalculationType
        && (Modules ?? []).OrderBy(m => m.Key).Select(m => (m.Key, m.Value?.IsActive)).SequenceEqual((other.Modules ?? []).OrderBy(m => m.Key).Select(m => (m.Key, m.Value?.IsActive)))
        && (WorkingDays ?? []).Select(d => d.IsActive).SequenceEqual((other.WorkingDays ?? []).Select(d => d.IsActive));

    /// <summary>
    /// Hashes only the two enum values, which any two objects that Equals accepts share, so equal
    /// objects give equal hashes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(MultipleProposalTypeId, ChangeLogCalculationType);
}
