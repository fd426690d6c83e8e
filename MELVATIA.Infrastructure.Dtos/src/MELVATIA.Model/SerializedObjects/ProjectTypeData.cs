/*
 * Holds one project type entry of a project: the type, whether it is checked, and its square
 * footage. Equality and the hash use all three values, so entries compare by value inside
 * ProjectData's lists.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Model.Enums;

namespace MELVATIA.Model.SerializedObjects;

/// <summary>
/// One project type of a project, with its size.
/// </summary>
public class ProjectTypeData
{
    public ProjectTypeEnum ProjectTypeEnum { get; set; }

    public bool IsChecked { get; set; }

    [Display(Name = "Total Sq Ft")]
    public decimal? Value { get; set; }

    /// <summary>
    /// A null Value equals only another null Value: lifted == on decimal? gives false for null
    /// against 0.
    /// </summary>
    public override bool Equals(object obj) => obj is ProjectTypeData other && other.ProjectTypeEnum == ProjectTypeEnum && other.IsChecked == IsChecked && other.Value == Value;

    public override int GetHashCode() => HashCode.Combine(ProjectTypeEnum, IsChecked, Value);
}
