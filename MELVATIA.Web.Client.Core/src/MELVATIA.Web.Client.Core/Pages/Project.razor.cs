/*
 * Renders the overview page for one project, chosen by the optional id in the route, and builds
 * its markup by hand in a render tree instead of Razor markup. OnInitialized reads the external
 * proposal base URI from configuration. OnParametersSetAsync loads a ProjectOverviewPageDto
 * whenever the route id changes and keeps only the result for the id that is still current.
 * BuildRenderTree shows a busy indicator while PageDto is null. Once data has loaded it draws a
 * project setup card, a proposals card and a contract financials card, each of the last two behind
 * its own flag. AddTitle and AddData emit the child components for each field, and FormatYesNo and
 * FormatCurrency turn missing values into the "No Data" text.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Extensions;
using MELVATIA.Common.Helpers;
using MELVATIA.Common.OwnedTypes;
using MELVATIA.Common.Resources;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Web.Client.Common.Layouts;
using MELVATIA.Web.Client.Common.Shared;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Client.Core.Shared.Project;
using MELVATIA.Web.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using SmartishTable;
using System;
using System.Linq;
using System.Threading.Tasks;
using static MELVATIA.Common.Helpers.NumberExtensions;

namespace MELVATIA.Web.Client.Core.Pages
{
  [Authorize]
  [Authorize(Policy = "ProjectView")]
  [Layout(typeof(MainLayoutSideBarNav))]
  [Route("/project/{projectId:int?}")]
  public class Project : ComponentBase
  {
    /// <summary>
    /// Bootstrap grid classes shared by every column, so each card row holds three columns on large
    /// screens and two on medium screens.
    /// </summary>
    private const string ColumnClass = "col-lg-4 col-md-6 mb-3";
    private const string CardClass = "card shadow-sm card-rounded-corners mb-1";
    private const string NoData = "No Data";
    private const string NoDataMarkup = "<div class=\"overview-nodata\"> No Data </div>";
    /// <summary>
    /// Google Maps query prefix; the location column appends either an escaped address or a
    /// "lat,lng" pair to it.
    /// </summary>
    private const string MapUrl = "http://maps.google.com/?q=";

    [CascadingParameter(Name = "Layout")]
    public MainLayoutSideBarNav Layout { get; set; }

    [Parameter]
    public int? projectId { get; set; }

    [Inject]
    private IConfiguration configuration { get; set; }

    [Inject]
    private IModalService modalService { get; set; }

    [Inject]
    private IToastService toastService { get; set; }

    [Inject]
    private CoreAuthorizedClient coreAuthorizedClient { get; set; }
    
    [Inject]
    private IStringLocalizer<SharedResource> SharedLocalizer { get; set; }

    public ProjectOverviewPageDto PageDto { get; set; }

    public bool ShowAllProposals { get; set; } = false;

    /// <summary>
    /// Id of the project most recently requested, compared against projectId to tell a real route
    /// change from a re-render with the same parameters.
    /// </summary>
    private int? projectIdOld;

    /// <summary>
    /// Base URI for proposal edit links, read once in OnInitialized and used by AddProposal.
    /// </summary>
    private string elranixUri;

    // Show all proposals toggler
    private void TriggerShowAllProposals()
    {
      // The change is picked up on the re-render that follows the click, which flips the button
      // arrow and lists or hides the non-primary proposals.
      ShowAllProposals = !ShowAllProposals;
    }

    protected override void OnInitialized()
    {
      elranixUri = configuration.GetValue<string>("ElraNixUri");
    }

    protected override async Task OnParametersSetAsync()
    {
      if (projectId.HasValue)
      {
        // The layout gets the id on every parameter set, even when it hasn't changed, so it stays
        // in step with the route.
        Layout.SetProjectId(projectId.Value);
      }

      if (projectIdOld != projectId)
      {
        projectIdOld = projectId;
        // Clearing the old data first makes BuildRenderTree show the busy indicator instead of the
        // previous project while the new one loads.
        PageDto = null;
        // A local copy of the id this call asked for, because projectIdOld may be overwritten by a
        // later call while the await is pending.
        var loadingId = projectId;
        var pageDto = loadingId.HasValue ? await coreAuthorizedClient.GetProjectOverviewPage(loadingId.Value) : null;
        // Keep it only if no later navigation has asked for another project while it loaded
        if (projectIdOld == loadingId)
        {
          PageDto = pageDto;
        }
      }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<PageTitle>(0);
      // The title text goes through a child RenderFragment, and its sequence number 2 belongs to
      // that fragment's own builder.
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Project Overview")));
      builder.CloseComponent();

      if (PageDto == null)
      {
        builder.OpenComponent<PageHeader>(3);
        builder.AddAttribute(4, "Name", "Project Overview");
        builder.CloseComponent();
        builder.OpenComponent<BusyIndicator>(5);
        builder.CloseComponent();
        return;
      }

      // All four locals below come from the loaded DTO. address and contract may be null and are
      // checked where they are used.
      var setup = PageDto.ProjectSetupOverviewDto;
      var address = setup.AddressObjDto;
      var contract = setup.ContractDto;
      var team = PageDto.ProjectTeamDto;

      // Project setup card
      builder.OpenElement(10, "div");
      builder.AddAttribute(11, "class", CardClass);
      builder.OpenElement(12, "div");
      builder.AddAttribute(13, "class", "card-body");
      builder.AddMarkupContent(14, "<h5 class=\"card-title\"><i class=\"fa fa-solid fa-list-check\">&nbsp;</i> Project Setup</h5>");

      builder.OpenElement(15, "div");
      builder.AddAttribute(16, "class", "row");

      // Project information
      builder.OpenElement(17, "div");
      builder.AddAttribute(18, "class", ColumnClass);
      AddTitle(builder, "Project Information", GetSectionUrl(ProjectSectionEnum.ProjectInformation));
      AddData(builder, "Subsidiary", setup.SubsidiaryName);
      AddData(builder, "Division", setup.DivisionName);
      AddData(builder, "Child Projects", setup.HasChildProjects ? "Yes" : "No");
      builder.CloseElement();

      // Location
      builder.OpenElement(19, "div");
      builder.AddAttribute(20, "class", ColumnClass);
      AddTitle(builder, "Location", GetSectionUrl(ProjectSectionEnum.Location));
      builder.OpenElement(21, "div");
      builder.AddAttribute(22, "class", "hover");
      // The address needs both a city and a governing district before it is shown. Otherwise the
      // column shows the shared "No Data" block.
      if (address == null || address.City == null || address.GoverningDistrictName == null)
      {
        builder.AddMarkupContent(23, NoDataMarkup);
      }
      else
      {
        builder.OpenElement(24, "a");
        builder.AddAttribute(25, "href", MapUrl + Uri.EscapeDataString(address.FormattedOneLineAddress ?? string.Empty));
        builder.AddAttribute(26, "target", "_blank");
        builder.AddMarkupContent(27, "<i class=\"fa-solid fa-map-marker-alt\">&nbsp;</i>");
        // Blank address lines are skipped, so no empty line with only a break is drawn.
        if (!string.IsNullOrWhiteSpace(address.Address1))
        {
          builder.AddContent(28, address.Address1);
          builder.AddMarkupContent(29, " <br>");
        }
        if (!string.IsNullOrWhiteSpace(address.Address2))
        {
          builder.AddContent(30, address.Address2);
          builder.AddMarkupContent(31, " <br>");
        }
        builder.AddContent(32, address.FormattedCityStatePostal);
        builder.AddMarkupContent(33, " <i class=\"fa-solid fa-up-right-from-square\">&nbsp;</i>");
        builder.CloseElement();
      }
      builder.CloseElement();

      // A second map link, to the exact coordinates, appears only when a latitude is stored.
      if (address != null && address.Latitude.HasValue)
      {
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "hover mt-3");
        builder.OpenElement(36, "a");
        // The coordinates are joined with a comma, so a latitude of 40.5 and a longitude of -73.9
        // give "...?q=40.5,-73.9".
        builder.AddAttribute(37, "href", $"{MapUrl}{address.Latitude.Value},{address.Longitude.Value}");
        builder.AddAttribute(38, "target", "_blank");
        builder.AddMarkupContent(39, "<i class=\"fa-solid fa-map-marker-alt\">&nbsp;</i> Lat: ");
        builder.AddContent(40, address.Latitude.ToString());
        builder.AddContent(41, " / Lng: ");
        builder.AddContent(42, address.Longitude.ToString());
        builder.AddMarkupContent(43, " <i class=\"fa-solid fa-up-right-from-square\">&nbsp;</i>");
        builder.CloseElement();
        builder.CloseElement();
      }
      builder.CloseElement();

      // Contract information
      builder.OpenElement(44, "div");
      builder.AddAttribute(45, "class", ColumnClass);
      // Without a contract the column div is still emitted, but it stays empty so the grid keeps
      // its shape.
      if (contract != null)
      {
        AddTitle(builder, "Contract Information", GetSectionUrl(ProjectSectionEnum.Contract));
        AddData(builder, "Awarded Date", contract.AwardedDate.HasValue ? contract.AwardedDate.Value.ToMELVATIADateString() : NoData);
        AddData(builder, "Contract Type", contract.ContractName);
        AddData(builder, "Tax Exempt", FormatYesNo(contract.IsTaxExempt));
      }
      builder.CloseElement();

      builder.CloseElement();

      builder.OpenElement(46, "div");
      builder.AddAttribute(47, "class", "row");

      // Type of work
      builder.OpenElement(48, "div");
      builder.AddAttribute(49, "class", ColumnClass);
      AddTitle(builder, "Type Of Work", GetSectionUrl(ProjectSectionEnum.TypeOfWork));
      AddData(builder, "New or improvement", setup.ProjectTypeString);
      AddData(builder, "Total Sq Ft", setup.ProjectTypeTotalValueString);
      if (contract != null)
      {
        // The cost per unit is listed only when a contract exists, and its tooltip explains how
        // the figure is derived.
        AddData(builder, "Total Cost per Sq Ft", setup.ProjectTypeTotalCostPerValueUnitString,
          "The Total Cost per Sq/ft is calculated by The Total Project Amount (Including CO) divided by the Total Sq/ft");
      }
      AddData(builder, "Private or public", setup.MarketSectorName);
      AddData(builder, "Minority Participation Goal", FormatYesNo(setup.IsMinorityParticipationGoal));
      AddData(builder, "Market Segment", setup.MarketSegmentName);
      // These checks compare against the same "No Data" text used for missing values, so a
      // category is listed only when its segment has a name.
      if (setup.MarketSegmentName != NoData)
      {
        AddData(builder, "Market Category", setup.MarketCategoryName);
      }
      // The subcategory is hidden when it repeats the category, so category "Retail" with
      // subcategory "Retail" shows a single line.
      if (setup.MarketCategoryName != NoData && setup.MarketCategoryName != setup.MarketSubcategoryName)
      {
        AddData(builder, "Market Subcategory", setup.MarketSubcategoryName);
      }
      builder.CloseElement();

      // Team
      builder.OpenElement(50, "div");
      builder.AddAttribute(51, "class", ColumnClass);
      AddTitle(builder, "Team", GetSectionUrl(ProjectSectionEnum.Team));
      AddData(builder, "Lead Project Manager", team.LeadProjectManager?.FullName);
      AddData(builder, "Lead Estimator", team.LeadEstimator?.FullName);
      // The names in each list are joined with ", ", and an empty list yields an empty value.
      AddData(builder, "Project Coordinators", string.Join(", ", team.ProjectCoordinators.Select(x => x.FullName).ToList()));
      AddData(builder, "Project Managers", string.Join(", ", team.ProjectManagers.Select(x => x.FullName).ToList()));
      AddData(builder, "Estimators", string.Join(", ", team.Estimators.Select(x => x.FullName).ToList()));
      AddData(builder, "Field Leader", team.FieldLeader?.FullName);
      builder.CloseElement();

      // Contacts
      builder.OpenElement(52, "div");
      builder.AddAttribute(53, "class", ColumnClass);
      AddTitle(builder, "Contacts", $"/project/{projectId}/contacts");
      // The "No Data" block appears only for an empty list, and the loop below then adds nothing.
      if (PageDto.ContactCards.Count == 0)
      {
        builder.AddMarkupContent(54, NoDataMarkup);
      }
      foreach (var card in PageDto.ContactCards)
      {
        // The label is the contact type's display name. The value is the customer name, plus " /
        // person" when a person is attached, so "Acme" with "Jo Lee" gives "Acme  / Jo Lee".
        AddData(builder, card.CustomerDto.ContactTypeId.GetDisplayName(),
          card.CustomerDto.Name + " " + (card.PersonDto == null ? "" : " / " + card.PersonDto.FullName));
      }
      builder.CloseElement();

      // These three closes end the second row, the card body and the setup card, which were opened
      // in that order.
      builder.CloseElement();
      builder.CloseElement();
      builder.CloseElement();

      // Proposals card
      if (PageDto.UseProposalData)
      {
        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", CardClass);
        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "card-body");
        builder.OpenElement(64, "h5");
        builder.AddAttribute(65, "class", "card-title");
        builder.AddMarkupContent(66, "<i class=\"fa fa-solid fa-clipboard-list\">&nbsp;</i> Proposals (");
        // The header count covers every proposal, primary or not.
        builder.AddContent(67, PageDto.Proposals.Count());
        builder.AddContent(68, ")");
        builder.CloseElement();

        // Only the first proposal flagged primary is shown by default. If none is flagged, the "No
        // Proposals" text appears even when other proposals exist.
        var primaryProposal = PageDto.Proposals.FirstOrDefault(x => x.IsPrimaryProposal);
        if (primaryProposal == null)
        {
          builder.AddMarkupContent(69, "<div> No Proposals </div>");
        }
        else
        {
          AddProposal(builder, primaryProposal);
        }

        // The toggle appears only when there is more than one proposal, because a single proposal
        // leaves nothing extra to reveal.
        if (PageDto.Proposals.Count() > 1)
        {
          builder.OpenElement(70, "button");
          builder.AddAttribute(71, "type", "button");
          builder.AddAttribute(72, "class", "btn btn-expandcollapse btn-sm mb-3");
          // Creating the callback with this as receiver makes the component re-render after
          // TriggerShowAllProposals runs.
          builder.AddAttribute(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TriggerShowAllProposals));
          builder.OpenElement(74, "i");
          // With ShowAllProposals false the icon is "fa-angle-right" and the label reads "Show
          // All". With it true they become "fa-angle-down" and "Show Primary Only".
          builder.AddAttribute(75, "class", "fa-solid fa-fw fa-angle-" + (ShowAllProposals ? "down" : "right"));
          builder.CloseElement();
          builder.AddContent(76, " Show ");
          builder.AddContent(77, ShowAllProposals ? "Primary Only" : "All");
          builder.CloseElement();
        }

        if (ShowAllProposals)
        {
          foreach (var proposal in PageDto.Proposals.Where(x => !x.IsPrimaryProposal))
          {
            AddProposal(builder, proposal);
          }
        }

        builder.CloseElement();
        builder.CloseElement();
      }

      // Contract financials card
      if (PageDto.UseContractData)
      {
        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", CardClass);
        builder.OpenElement(82, "div");
        builder.AddAttribute(83, "class", "card-body");
        builder.OpenElement(84, "h5");
        builder.AddAttribute(85, "class", "card-title");
        builder.AddMarkupContent(86, "<i class=\"fa fa-solid fa-handshake\">&nbsp;</i>");
        // The card heading comes from the shared resource key "ChangeLog", so it follows the
        // current UI culture.
        builder.AddContent(87, SharedLocalizer["ChangeLog"].Value);
        builder.CloseElement();
        builder.OpenComponent<FinancialDisplay>(88);
        builder.AddAttribute(89, "CSSClass", "financialcardTransparent");
        builder.AddAttribute(90, "Dto", PageDto.ContractFinancials);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
      }
    }

    /// <summary>
    /// Emits one row of three columns for a proposal. Its sequence numbers restart at 0 on each
    /// call, because each call site has its own literal numbers.
    /// </summary>
    private void AddProposal(RenderTreeBuilder builder, ProposalDto proposal)
    {
      var version = proposal.CurrentVersion;

      builder.OpenElement(0, "div");
      builder.AddAttribute(1, "class", "row");

      builder.OpenElement(2, "div");
      builder.AddAttribute(3, "class", ColumnClass);
      // The edit link points outside the app, so for project 7 and bidding 15 it reads
      // "{elranixUri}/Project/7/Proposal/15".
      AddData(builder, "Proposal #", proposal.ProposalNumber,
        editUrl: $"{elranixUri}/Project/{proposal.ProjectId}/Proposal/{proposal.LatestBiddingId}");
      AddData(builder, "Customer", proposal.CustomerName);
      AddData(builder, "Version #", version.Version);
      builder.CloseElement();

      builder.OpenElement(4, "div");
      builder.AddAttribute(5, "class", ColumnClass);
      AddData(builder, "Bid Due Date", proposal.BidDueDate.HasValue ? proposal.BidDueDate.Value.ToShortDateString() : NoData);
      AddData(builder, "Bid Value", FormatCurrency(version.TotalValue));
      AddData(builder, "Est Total Cost", FormatCurrency(version.Cost));
      builder.CloseElement();

      builder.OpenElement(6, "div");
      builder.AddAttribute(7, "class", ColumnClass);
      AddData(builder, "Est Labor Cost", FormatCurrency(version.LaborCost));
      // Missing labor hours show as "0 hrs" instead of "No Data".
      AddData(builder, "Est Labor Hours", (version.LaborHours?.ToValueString() ?? "0") + " hrs");
      // The composite rate is formatted with the current culture's currency format and has no null
      // fallback.
      AddData(builder, "Composite Rate", version.CompositeRate.ToString("C") + " p/hr");
      builder.CloseElement();

      builder.CloseElement();
    }

    private string GetSectionUrl(ProjectSectionEnum section)
    {
      // For projectId 42 this gives "/project/42/setup/" followed by the section's display name.
      return $"/project/{projectId}/setup/{section.GetDisplayName()}";
    }

    private static void AddTitle(RenderTreeBuilder builder, string title, string url)
    {
      builder.OpenComponent<ProjectOverviewTitle>(0);
      builder.AddAttribute(1, "HeaderTitle", title);
      builder.AddAttribute(2, "HeaderUrl", url);
      builder.CloseComponent();
    }

    private static void AddData(RenderTreeBuilder builder, string label, string value, string tooltip = null, string editUrl = null)
    {
      // Every field goes through this component. The label and value are always passed, even when
      // the value is null.
      builder.OpenComponent<ProjectOverviewData>(0);
      builder.AddAttribute(1, "DataLabel", label);
      builder.AddAttribute(2, "DataValue", value);
      // The tooltip and edit URL are set only when given, so the component keeps its own defaults
      // for them otherwise.
      if (tooltip != null)
      {
        builder.AddAttribute(3, "Tooltip", tooltip);
      }
      if (editUrl != null)
      {
        builder.AddAttribute(4, "DataEditUrl", editUrl);
      }
      builder.CloseComponent();
    }

    private static string FormatYesNo(bool? value)
    {
      if (value == true)
      {
        return "Yes";
      }
      // Three cases are possible: true gives "Yes", false gives "No", and null gives "No Data".
      return value == false ? "No" : NoData;
    }

    private static string FormatCurrency(decimal? value)
    {
      // The "C" format uses the current culture, so 1234.5 under en-US gives "$1,234.50", and null
      // gives "No Data".
      return value.HasValue ? value.Value.ToString("C") : NoData;
    }
  }
}
