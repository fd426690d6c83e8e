/*
 * Holds the chosen outputs filter values (a company plus lists of project ids and
 * single-point-of-review ids) and, in a separate class, the option lists offered for each filter.
 * Clear empties both id lists in place but leaves CompanyId as it was.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Market;
using MELVATIA.Infrastructure.Dtos.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Outputs
{
    public class OutputsFilterDto
    {
        public int CompanyId { get; set; }
        /// <summary>
        /// Elements are nullable ints, so a list can hold null entries alongside ids.
        /// </summary>
        public IList<int?> ProjectIds { get; set; }

        [Display(Name = "Single Point of Reviews")]
        public IList<int?> SinglePointOfReviewIds { get; set; }

        public void Clear()
        {
            // The null-conditional calls skip a list that was never set. Clearing in place means
            // every other reference to the same list object also sees it empty.
            ProjectIds?.Clear();
            SinglePointOfReviewIds?.Clear();
        }
    }

    public class OutputsFilterListsDto
    {
        public List<SelectOptionDto<int>> Subsidiaries { get; set; }
        public List<DivisionDto> Divisions { get; set; }
        public List<JobTypeDto> JobTypes { get; set; }
        public List<CustomerDto> Customers { get; set; }
        public List<GoverningDistrictDto> GoverningDistricts { get; set; }
        public List<MarketSegmentDto> MarketSegments { get; set; }
        public List<UserDto> TeamMembers { get; set; }
        public List<MarketCategoryDto> MarketCategories { get; set; }
        public List<CountyDto> Counties { get; set; }
        public List<SelectOptionDto<int>> SinglePointOfReviews { get; set; }
    }
}
