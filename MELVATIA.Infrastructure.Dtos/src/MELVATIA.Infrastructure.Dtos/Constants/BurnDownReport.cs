/*
 * Supplies placeholder user, market segment, market category, state and county records labelled
 * Unassigned, each with a negative id.
 */
using MELVATIA.Model;
using MELVATIA.Model.UserIdentity;

namespace MELVATIA.Infrastructure.Dtos.Constants
{
    public static class BurnDownReport
    {
        private const string unassignedBucketName = "Unassigned";
        /// <summary>
        /// Each field is one shared static instance, so changing its properties changes it for
        /// every caller.
        /// </summary>
        public static readonly User UnassignedUser = new User { UserId = -1, FirstName = unassignedBucketName, LastName = string.Empty };
        public static readonly MarketSegment UnassignedMarketSegment = new MarketSegment { Id = -1, Name = $"{unassignedBucketName} Segment" };
        public static readonly MarketCategory UnassignedMarketCategory = new MarketCategory { Id = -2, Name = $"{unassignedBucketName} Category" };
        public static readonly GoverningDistrict UnassignedGoverningDistrict = new GoverningDistrict { GoverningDistrictId = -1, Name = $"{unassignedBucketName} State" };
        public static readonly County UnassignedCounty = new County { Id = -2, Name = $"{unassignedBucketName} County" };
    }
}
