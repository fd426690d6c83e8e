/*
 * Holds project data with a status, and makes equality depend only on subsidiary, division and the
 * expected start and end dates.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Model.ElraNix;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ElraNix;

public class ProjectDto : ProjectBase
{
    public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }

    /// <summary>
    /// Status and any inherited fields outside these four are not compared, so two projects that
    /// differ only in status are equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null) return false;

        if (obj is ProjectDto val)
        {
            if (val.SubsidiaryId == SubsidiaryId &&
                val.DivisionId == DivisionId &&
                val.ExpectedStartDate == ExpectedStartDate &&
                val.ExpectedEndDate == ExpectedEndDate)
            {
                return true;
            }
            else
            {
                return false;
            }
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
