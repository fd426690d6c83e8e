/*
 * Holds a project's setup data: the project name, organization ids, customer, market
 * classification ids, address, contract, status and serialized project data. Data annotations
 * limit the input, and a FluentValidation validator in this namespace applies matching rules. The
 * read-only computed properties are excluded from JSON. They derive a project-type label, a summed
 * value and a cost per unit from Data and ContractDto. Equals compares fields one by one and hands
 * the nested collections and contract to ContractEquals, MinorityParticipationGoalsEquals and
 * ChildProjectIdsEquals. GetHashCode falls back to the inherited object hash.
 */
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Helpers;
using MELVATIA.Common.OwnedTypes;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Model.SerializedObjects;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectSetupDto
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "{0} is required.")]
        [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
        [Display(Name = "Project Name")]
        public string Name { get; set; }

        public int CompanyId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
        [Display(Name = "Subsidiary")]
        public int SubsidiaryId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
        [Display(Name = "Division")]
        public int DivisionId { get; set; }

        [StringLength(2000, ErrorMessage = "{0} must be < {1} characters.")]
        [Display(Name = "Description")]
        public string Description { get; set; }

        // required valid customer
        [Required(ErrorMessage = "{0} is required.")]
        [Display(Name = "Customer")]
        public CustomerDto CustomerDto { get; set; }

        [Display(Name = "Child Projects")]
        public IList<int> ChildProjectIds { get; set; }

        [Display(Name = "Market Segment")]
        public int? MarketSegmentId { get; set; }

        [Display(Name = "Market Category")]
        public int? MarketCategoryId { get; set; }

        [Display(Name = "Market Subcategory")]
        public int? MarketSubcategoryId { get; set; }

        [Display(Name = "Private or Public")]
        public int? MarketSectorId { get; set; }

        [Display(Name = "Minority Participation Goal (M/WBE/DBE)")]
        public bool? IsMinorityParticipationGoal { get; set; }

        public bool RecommendedFieldsComplete { get; set; }

        public List<SelectOptionDto<ProjectMinorityParticipationGoalDto>> MinorityParticipationGoals { get; set; }

        public AddressObjDto AddressObjDto { get; set; }
        public ContractDto ContractDto { get; set; }

        [Display(Name = "Status")]
        public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }

        public ProjectStatusTypeEnum? PreviousProjectStatusTypeId { get; set; }
        public ProjectData? Data { get; set; }
        public ChartSettings? ChartSettings { get; set; }

        #region Computed Fields

        [JsonIgnore]
        public string ProjectTypeString
        {
            get
            {
                // Stays null until the first checked type is found, so null after the loop means
                // no type was checked and the getter reports "No Data".
                string? projectTypeString = null;

                if(Data?.ProjectTypes != null)
                {
                    foreach (var projectType in Data.ProjectTypes)
                    {
                        if (projectType.IsChecked)
                        {
                            // The first checked type supplies its display name, and any further
                            // checked type replaces it with "Both", so two or three checked types
                            // all yield "Both".
                            if (projectTypeString == null)
                                projectTypeString = projectType.ProjectTypeEnum.GetDisplayName();
                            else
                                projectTypeString = "Both";
                        }
                    }
                }

                return projectTypeString ?? "No Data";
            }
        }

        /// <summary>
        /// Sums Value over the checked project types that have one. For example, checked 1000,
        /// checked null and unchecked 800 give 1000. It returns null when no checked type has a
        /// value, which is distinct from a real total of 0.
        /// </summary>
        [JsonIgnore]
        public decimal? ProjectTypeTotalValue
        {
            get 
            {
                decimal? projectTypeTotalValue = null;

                if(Data?.ProjectTypes != null)
                {
                    foreach (var projectType in Data.ProjectTypes)
                    {
                        if (projectType.IsChecked)
                        {
                            if (projectType.Value.HasValue)
                            {
                                // The sum starts at 0 only when the first contributing value
                                // arrives, so the total stays null when nothing contributes.
                                if (!projectTypeTotalValue.HasValue)
                                    projectTypeTotalValue = default(decimal);

                                projectTypeTotalValue = projectTypeTotalValue + projectType.Value; 
                            }
                        }
                    }
                }

                return projectTypeTotalValue;
            }
        }

        [Display(Name = "Total Sq Ft")]
        [JsonIgnore]
        public string ProjectTypeTotalValueString
        {
            get 
            {
                // Formats the total with ToValueString and falls back to "No Data" when the total
                // is null.
                return ProjectTypeTotalValue?.ToValueString() ?? "No Data"; 
            }
        }

        [Display(Name = "Total Cost / Sq Ft")]
        [JsonIgnore]
        public string ProjectTypeTotalCostPerValueUnitString
        {
            get
            {
                // The zero check keeps the division from throwing. For example, a revised contract
                // amount of 2,000,000 over a total of 10,000 gives 200, which is then formatted as
                // currency.
                if (ContractDto != null && ProjectTypeTotalValue != null && ProjectTypeTotalValue != 0)
                {
                    var perUnitCost = ContractDto.RevisedContractAmount / ProjectTypeTotalValue;
                    // The ?? fallback covers a null quotient from the nullable division.
                    return perUnitCost?.ToCurrencyString() ?? "No Data";
                }

                return "No Data";
            }
        }

        public bool HasChildProjects { get; set; }

        #endregion

        /// <summary>
        /// Checks Data and ChartSettings for null mismatches first, then compares the scalar and
        /// nested fields, treating a null name or description as empty. Id,
        /// PreviousProjectStatusTypeId, RecommendedFieldsComplete and HasChildProjects take no part
        /// in the comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var dto = obj as ProjectSetupDto;
            if (dto != null)
            {
                if (Data == null && dto.Data != null)
                    return false;

                if (Data != null && dto.Data == null)
                    return false;

                if (Data != null && dto.Data != null && !Data.Equals(dto.Data))
                    return false;

                if (ChartSettings == null && dto.ChartSettings != null)
                    return false;

                if (ChartSettings != null && !ChartSettings.Equals(dto.ChartSettings))
                    return false;

                // The customer clause requires this instance's CustomerDto to be non-null, so an
                // instance without a customer never equals another. The other customer is matched
                // only by its Id, through CustomerEquals.
                if (Name.IfNullThenEmptyString() == dto.Name.IfNullThenEmptyString() &&
                    dto.CompanyId == CompanyId &&
                    dto.SubsidiaryId == SubsidiaryId &&
                    dto.DivisionId == DivisionId &&
                    dto.Description.IfNullThenEmptyString() == Description.IfNullThenEmptyString() &&
                    CustomerDto != null && CustomerDto.CustomerEquals(dto.CustomerDto?.Id) &&
                    ChildProjectIdsEquals(dto.ChildProjectIds) &&
                    dto.MarketSegmentId == MarketSegmentId &&
                    dto.MarketCategoryId == MarketCategoryId &&
                    dto.MarketSubcategoryId == MarketSubcategoryId &&
                    dto.MarketSectorId == MarketSectorId &&
                    dto.IsMinorityParticipationGoal == IsMinorityParticipationGoal &&
                    Equals(dto.AddressObjDto, AddressObjDto) &&
                    ProjectStatusTypeId == dto.ProjectStatusTypeId &&
                    ContractEquals(dto.ContractDto) &&
                    MinorityParticipationGoalsEquals(dto.MinorityParticipationGoals))
                    return true;

                return false;
            }

            return false;
        }

        /// <summary>
        /// Two null contracts are equal and a missing local contract is unequal. Otherwise the
        /// result comes from ContractDto.Equals, which is also called with null when only the other
        /// contract is missing.
        /// </summary>
        public bool ContractEquals(ContractDto? dto)
        {
            if (ContractDto == null && dto == null)
                return true;

            if (ContractDto == null && dto != null)
                return false;

            return ContractDto.Equals(dto);
        }

        /// <summary>
        /// Matches goals by MinorityParticipationGoalLookupId rather than by position, after the
        /// null and count checks. Each local goal must equal the other list's goal with the same
        /// lookup id, and a goal with no match is passed to Equals as null.
        /// </summary>
        public bool MinorityParticipationGoalsEquals(List<SelectOptionDto<ProjectMinorityParticipationGoalDto>> minorityParticipationGoals)
        {
            if (MinorityParticipationGoals == null && minorityParticipationGoals == null)
                return true;

            if (MinorityParticipationGoals == null && minorityParticipationGoals != null)
                return false;

            if (MinorityParticipationGoals != null && minorityParticipationGoals == null)
                return false;

            if (minorityParticipationGoals.Count != MinorityParticipationGoals.Count)
                return false;

            foreach (var minorityParticipationGoal in MinorityParticipationGoals)
            {
                var checkAgainst = minorityParticipationGoals.FirstOrDefault(x => x.Value.MinorityParticipationGoalLookupId == minorityParticipationGoal.Value.MinorityParticipationGoalLookupId);
                if (!minorityParticipationGoal.Equals(checkAgainst))
                    return false;
            }

            return true;
        }

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Null lists equal only each other. Non-null lists must hold the same ids in the same
        /// order, so [4, 9] and [9, 4] differ.
        /// </summary>
        public bool ChildProjectIdsEquals(IList<int> childProjectIds)
        {
            if (childProjectIds == null && ChildProjectIds == null)
                return true;

            if (childProjectIds == null && ChildProjectIds != null || childProjectIds != null && ChildProjectIds == null)
                return false;

            if (childProjectIds.Count != ChildProjectIds.Count)
                return false;

            return childProjectIds.SequenceEqual(ChildProjectIds);
        }
    }
}
