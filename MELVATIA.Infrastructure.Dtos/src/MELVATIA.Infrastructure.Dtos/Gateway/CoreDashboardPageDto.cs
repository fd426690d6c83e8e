/*
 * Carries dashboard data in one object: project dashboard rows, one dashboard report and a user
 * list.
 */
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.Users;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	public class CoreDashboardPageDto
	{
		public List<ProjectDashboardDto> Projects { get; set; }
		public DashboardReportDto DashboardReport { get; set; }
		public List<UserDto> Users { get; set; }

	}

}
