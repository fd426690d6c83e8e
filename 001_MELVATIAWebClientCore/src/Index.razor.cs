using Blazored.LocalStorage;
using MELVATIA.Application;
using MELVATIA.Common;
using MELVATIA.Common.BaseModels;
using MELVATIA.Common.ClaimIdentity;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Settings;
using MELVATIA.Common.UserIdentity;
using MELVATIA.Model;
using MELVATIA.Model.ClaimIdentity;
using MELVATIA.Model.Enums;
using MELVATIA.Web.Client.Common.Charts;
using MELVATIA.Web.Client.Common.Common;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.ProjectIndicators;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using MELVATIA.Web.Client.Common.SmartishTableHelpers.Extensions;
using MELVATIA.Web.Client.Core.Code;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common;
using MELVATIA.Infrastructure.Dtos.Charts;
using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.ProjectSetup;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.ElraNix;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using SmartishTable;
using SmartishTable.Filters;
using SmartishTable.Paging;
using System.Linq.Expressions;
using Task = System.Threading.Tasks.Task;

namespace MELVATIA.Web.Client.Core.Pages
{
    [Authorize]
    public partial class Index : ComponentBase
    {
        private AuthenticationState authState;
        private UserClaimModel? userInfo;
       
        private DashboardDto? dto;
        private List<UserDto> UserList;
        List<JobTypeEnum> jobTypes = EnumExtensions.GetList<JobTypeEnum>();
        private int? SelectedUserId;
        private JobTypeEnum? SelectedJobType;
        protected override async Task OnInitializedAsync()
        {
            authState = await AuthenticationStateTask;
            userInfo = authState.User.ParseClaims();
           
        }
      


    }

}
