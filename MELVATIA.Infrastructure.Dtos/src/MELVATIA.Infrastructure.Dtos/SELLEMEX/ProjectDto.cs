/*
 * Extends the project base with value equality and adds a validator whose rules apply only when
 * UseSELLEMEX is set. Equals compares the Data object first, then the subsidiary, the division,
 * the flag and finally FirstUpdateDate.
 */
using System;
using System.Collections.Generic;
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using System.Linq;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class ProjectDto : ProjectBase
    {
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var p = obj as ProjectDto;
            if (p is not null)
            {
                // Data.Equals is called on this instance, so this.Data must be set before Equals
                // runs.
                if (!this.Data.Equals(p.Data)) return false;
                if (p.SubsidiaryId == SubsidiaryId 
                    && p.DivisionId == DivisionId 
                    && p.UseSELLEMEX == UseSELLEMEX)
                {
                    return p.FirstUpdateDate == FirstUpdateDate;
                }
                return false;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    public class ProjectDtoValidator : AbstractValidator<ProjectDto>
    {
        public ProjectDtoValidator()
        {
            // When UseSELLEMEX is false no rule runs, so such a project may leave these fields
            // empty.
            When(x => x.UseSELLEMEX, () =>
            {
                RuleFor(p => p.FirstUpdateDate).NotEmpty().WithMessage("{PropertyName} is required.");
                // NotEmpty rejects the default value, and GreaterThan(0) also rejects negatives.
                RuleFor(p => p.Data.GracePeriod).NotEmpty().WithMessage("{PropertyName} is required.")
                    .GreaterThan(0).WithMessage("{PropertyName} must be greater than {ComparisonValue}");
                // Counts the entries whose Value is true, so a cycle with every entry false, or
                // with no entries, fails.
                RuleFor(p => p.Data.UpdateCycle)
                    .Must(x => x.Count(w => w.Value) > 0)
                    .WithMessage("Must have at least one day selected.");

            });
        }

    }
}
