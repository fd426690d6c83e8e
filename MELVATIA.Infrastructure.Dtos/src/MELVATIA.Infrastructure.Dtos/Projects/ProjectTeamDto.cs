/*
 * Holds a project's team: a lead project manager, lead estimator and field leader, plus lists of
 * project managers, estimators and coordinators. Equals compares only the users' UserId values,
 * each role through its own helper, and ignores ProjectId, the status and ProjectEmailDtos. The
 * hash combines the three single-user ids, so teams that Equals accepts share a hash.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Users;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectTeamDto
    {
        public int ProjectId { get; set; }
        public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }

        [Display(Name = "Lead Project Manager")]
        public UserDto? LeadProjectManager { get; set; }

        [Display(Name = "Lead Estimator")]
        public UserDto? LeadEstimator { get; set; }

        [Display(Name = "Project Managers")]
        public IList<UserDto>? ProjectManagers { get; set; }

        [Display(Name = "Estimators")]
        public IList<UserDto>? Estimators { get; set; }

        [Display(Name = "Project Coordinators")]
        public IList<UserDto>? ProjectCoordinators { get; set; }

        [Display(Name = "Field Leader")]
        public UserDto? FieldLeader { get; set; }

        public List<ProjectEmailDto> ProjectEmailDtos { get; set; }

        /// <summary>
        /// Reduces the other team's users to their UserId values before calling the helpers, so
        /// teams with the same ids but different user details are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var dto = obj as ProjectTeamDto;
            if (dto != null)
            {
                if (LeadProjectManagerEquals(dto.LeadProjectManager?.UserId) &&
                    LeadEstimatorEquals(dto.LeadEstimator?.UserId) &&
                    ProjectManagersEquals(dto.ProjectManagers?.Select(x => x.UserId).ToList()) &&
                    EstimatorsEquals(dto.Estimators?.Select(x => x.UserId).ToList()) &&
                    ProjectCoordinatorsEquals(dto.ProjectCoordinators?.Select(x => x.UserId).ToList()) &&
                    FieldLeaderEquals(dto.FieldLeader?.UserId))
                    return true;

                return false;
            }

            return false;
        }

        public override int GetHashCode() => HashCode.Combine(LeadProjectManager?.UserId, LeadEstimator?.UserId, FieldLeader?.UserId);

        /// <summary>
        /// A missing lead matches only a missing id; otherwise the lead's UserId must equal the id.
        /// A missing lead against id 0 therefore compares null with 0 and returns false.
        /// </summary>
        public bool LeadProjectManagerEquals(int? id)
        {
            if (LeadProjectManager == null && id == null)
                return true;

            if (LeadProjectManager == null && id > 0)
                return false;

            return LeadProjectManager?.UserId == id;
        }

        public bool LeadEstimatorEquals(int? id)
        {
            if (LeadEstimator == null && id == null)
                return true;

            if (LeadEstimator == null && id > 0)
                return false;

            return LeadEstimator?.UserId == id;
        }

        /// <summary>
        /// Null and empty lists count as the same. Otherwise both sides need equal counts and the
        /// same ids in the same order, so managers 3 then 7 do not match ids [7, 3].
        /// </summary>
        public bool ProjectManagersEquals(IList<int>? ids)
        {
            if ((ids == null || ids.Count == 0) && (ProjectManagers == null || ProjectManagers.Count == 0))
                return true;

            if ((ids == null && ProjectManagers != null && ProjectManagers.Count > 0) || (ids != null && ids.Count > 0 && ProjectManagers == null))
                return false;

            if  (ProjectManagers.Count != ids?.Count)
                return false;

            return ProjectManagers.Select(x => x.UserId).SequenceEqual(ids);
        }

        /// <summary>
        /// Applies the same rules as ProjectManagersEquals to the estimators.
        /// </summary>
        public bool EstimatorsEquals(IList<int>? ids)
        {
            if ((ids == null || ids.Count == 0) && (Estimators == null || Estimators.Count == 0))
                return true;

            if ((ids == null && Estimators != null && Estimators.Count > 0) || (ids != null && ids.Count > 0 && Estimators == null))
                return false;

            if (Estimators.Count != ids.Count)
                return false;

            return Estimators.Select(x => x.UserId).SequenceEqual(ids);
        }

        /// <summary>
        /// Applies the same rules as ProjectManagersEquals to the project coordinators.
        /// </summary>
        public bool ProjectCoordinatorsEquals(IList<int>? ids)
        {
            if ((ids == null || ids.Count == 0) && (ProjectCoordinators == null || ProjectCoordinators.Count == 0))
                return true;

            if ((ids == null && ProjectCoordinators != null && ProjectCoordinators.Count > 0) || (ids != null && ids.Count > 0 && ProjectCoordinators == null))
                return false;

            if (ProjectCoordinators.Count != ids.Count)
                return false;

            return ProjectCoordinators.Select(x => x.UserId).SequenceEqual(ids);
        }

        /// <summary>
        /// Uses the same null handling as the lead comparisons, applied to the field leader.
        /// </summary>
        public bool FieldLeaderEquals(int? id)
        {
            if (FieldLeader == null && id == null)
                return true;

            if (FieldLeader == null && id > 0)
                return false;

            return FieldLeader.UserId == id;
        }
    }
}
