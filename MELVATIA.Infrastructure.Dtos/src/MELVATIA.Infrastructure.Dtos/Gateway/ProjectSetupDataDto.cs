using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Projects;
using FluentValidation;
using SellemexDtos = MELVATIA.Infrastructure.Dtos.SELLEMEX;
using ElraNixDtos = MELVATIA.Infrastructure.Dtos.ElraNix;
using ZenvivioDtos = MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Represents the project setup data of a project
    /// </summary>
    public class ProjectSetupDataDto
    {
        /// <summary>
        /// Gets or sets the project setup dto
        /// </summary>
        public ProjectSetupDto ProjectSetupDto { get; set; }

        /// <summary>
        /// Gets or sets the project team dto
        /// </summary>
        public ProjectTeamDto ProjectTeamDto { get; set; }

        /// <summary>
        /// Gets or sets the ElraNix project dto
        /// </summary>
        public ElraNixDtos.ProjectDto ElraNixProjectDto { get; set; }

        /// <summary>
        /// Gets or sets the ZENVIVIO project dto
        /// </summary>
        public ZenvivioDtos.ProjectDto ZENVIVIOProjectDto { get; set; }

        /// <summary>
        /// Gets or sets the SELLEMEX project dto
        /// </summary>
        public SellemexDtos.ProjectDto SELLEMEXProjectDto { get; set; }

        /// <summary>
        /// Gets dr sets AutomaticMoveExpectedEndDate
        /// </summary>
        public bool AutomaticMoveExpectedEndDate { get; set; }

        /// <summary>
        /// equals override 
        /// </summary>
        /// <param name="obj">item to compare</param>
        /// <returns>boolean true or false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (obj is ProjectSetupDataDto model)
            {
                // Each project part treats two nulls as equal and one null as unequal. The helpers
                // do this for Zenvivio and Sellemex, and static object.Equals does it for the rest
                // before calling the instance Equals.
                if (!ZENVIVIOProjectDtoAreEqual(model?.ZENVIVIOProjectDto)) { return false; }

                if (!SELLEMEXProjectDtoAreEqual(model?.SELLEMEXProjectDto)) { return false; }

                return Equals(model.ProjectSetupDto, ProjectSetupDto) && Equals(model.ProjectTeamDto, ProjectTeamDto)
                    && Equals(model.ElraNixProjectDto, ElraNixProjectDto);
            }
            return false;
        }

        /// <summary>
        /// Gets hashcode
        /// </summary>
        /// <returns>hashcode</returns>
        public override int GetHashCode()
        {
            // The hash rests on ProjectSetupDto.CompanyId alone and is 0 when the setup DTO is
            // null.
            return ProjectSetupDto?.CompanyId ?? 0;
        }

        /// <summary>
        /// Determines if the ZENVIVIO DTO passed in is equal to the DTO on this object
        /// </summary>
        /// <param name="zenvivioDto">The zenvivio dto</param>
        /// <returns>true if they're equal</returns>
        public bool ZENVIVIOProjectDtoAreEqual(ZenvivioDtos.ProjectDto zenvivioDto)
        {
            // Both null counts as equal and exactly one null as unequal. Otherwise the stored
            // DTO's Equals decides, so it is never called on null.
            if (ZENVIVIOProjectDto == null && zenvivioDto == null) { return true; }
            if (ZENVIVIOProjectDto != null && zenvivioDto == null) { return false; }
            if (ZENVIVIOProjectDto == null && zenvivioDto != null) { return false; }
            return ZENVIVIOProjectDto.Equals(zenvivioDto);
        }

        /// <summary>
        /// Determines if the SELLEMEX DTO passed in is equal to the DTO on this object
        /// </summary>
        /// <param name="sellemexDto">The SELLEMEX dto</param>
        /// <returns>true if they're equal</returns>
        public bool SELLEMEXProjectDtoAreEqual(SellemexDtos.ProjectDto sellemexDto)
        {
            // Same null handling as the Zenvivio comparison above.
            if (SELLEMEXProjectDto == null && sellemexDto == null) { return true; }
            if (SELLEMEXProjectDto != null && sellemexDto == null) { return false; }
            if (SELLEMEXProjectDto == null && sellemexDto != null) { return false; }
            return SELLEMEXProjectDto.Equals(sellemexDto);
        }
    }

    /// <summary>
    /// Validator for <see cref="ProjectSetupDataDto"/>
    /// </summary>
    public class ProjectSetupDataDtoValidator : AbstractValidator<ProjectSetupDataDto>
    {
        /// <summary>
        /// Validates the project setup data and its project type specific parts
        /// </summary>
        public ProjectSetupDataDtoValidator()
        {
            // SetValidator does not run on a null value, so NotNull is what makes each of these
            // parts required.
            RuleFor(p => p.ProjectSetupDto)
                .SetValidator(new ProjectSetupDtoValidator())
                .NotNull();
            RuleFor(p => p.ProjectTeamDto)
                .SetValidator(new ProjectTeamDtoValidator())
                .NotNull();
            RuleFor(p => p.ElraNixProjectDto)
                .SetValidator(new ElraNixDtos.ProjectDtoValidator())
                .NotNull();

            // Pipeline statuses need expected start and end dates plus a lead project manager and
            // a lead estimator. The null checks keep the ElraNix and setup selectors off null
            // parents.
            When(x => x.ElraNixProjectDto != null && x.ProjectSetupDto != null && Statuses.PipelineStatuses.Contains(x.ProjectSetupDto.ProjectStatusTypeId), () =>
            {
                RuleFor(p => p.ElraNixProjectDto.ExpectedEndDate)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
                RuleFor(p => p.ElraNixProjectDto.ExpectedStartDate)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
                RuleFor(p => p.ProjectTeamDto.LeadProjectManager)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
                RuleFor(p => p.ProjectTeamDto.LeadEstimator)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
            });

            // Awarded projects also need a lead project manager and a contract project number,
            // whatever the other checks say.
            When(x => x.ProjectSetupDto?.ProjectStatusTypeId == ProjectStatusTypeEnum.Awarded, () =>
            {
                RuleFor(p => p.ProjectTeamDto.LeadProjectManager)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
                RuleFor(p => p.ProjectSetupDto.ContractDto.ProjectNumber)
                    .NotEmpty()
                    .WithMessage("{PropertyName} is required.");
            });

            // Runs only when SELLEMEX is in use and both dates are set; if either date is missing,
            // the order is not checked. The same condition is reported on both fields: a first
            // update one day after the end date fails twice, and the same day passes.
            When(x => (x.SELLEMEXProjectDto?.FirstUpdateDate.HasValue ?? false)
                && (x.SELLEMEXProjectDto?.UseSELLEMEX ?? false)
                && (x.ProjectSetupDto?.ContractDto?.EndDate.HasValue ?? false), () =>
            {
                RuleFor(p => p.SELLEMEXProjectDto.FirstUpdateDate)
                    .LessThanOrEqualTo(p => p.ProjectSetupDto.ContractDto.EndDate)
                    .WithMessage("SELLEMEX First Update Date must be less than the project end date.");
                RuleFor(p => p.ProjectSetupDto.ContractDto.EndDate)
                    .GreaterThanOrEqualTo(p => p.SELLEMEXProjectDto.FirstUpdateDate)
                    .WithMessage("Project end date must be greater than the SELLEMEX First Update Date.");
            });

            // These two rules sit outside the When blocks, so the Zenvivio and Sellemex parts are
            // required for every status.
            RuleFor(x => x.ZENVIVIOProjectDto)
                .SetValidator(new ZenvivioDtos.ProjectDtoValidator())
                .NotNull();
            RuleFor(x => x.SELLEMEXProjectDto)
                .SetValidator(new SellemexDtos.ProjectDtoValidator())
                .NotNull();
        }
    }
}
