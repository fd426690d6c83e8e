/*
 * Drives a project's change log page: it loads the change logs and lookup lists for the routed
 * project, lets the user edit a working copy, and saves it back. OnInitializedAsync fetches the
 * data and deep-copies it into Dto, keeping DtoOriginal so that dataUpdated can detect edits. It
 * also subscribes to the layout's DtoUpdated event. DtoUpdated uses the project status to set
 * UseProposalData or UsePreContractData. Those flags decide whether totals are built per proposal
 * or as contract financials. Save validates, may ask the user to confirm proposal changes, posts
 * the cleaned Dto and replaces both copies with the server result. Dispose removes the layout
 * subscriptions.
 */
using Blazored.FluentValidation;

using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Resources;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Model;
using MELVATIA.Model.ZENVIVIO;
using MELVATIA.Web.Client.Common.ChangeLogs;
using MELVATIA.Web.Client.Common.Helpers;
using MELVATIA.Web.Client.Common.Layouts;
using MELVATIA.Web.Client.Common.Modals;
using MELVATIA.Web.Client.Common.Shared;
using MELVATIA.Web.Client.Common.UnsavedChangesNotification;
using MELVATIA.Web.Client.Core.Services;
using MELVATIA.Web.Common.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace MELVATIA.Web.Client.Core.Pages
{
    [Authorize]
    [Authorize(Policy = nameof(ProjectAuthorizationRequirement.ProjectView))]
    [Layout(typeof(MainLayoutSideBarNav))]
    [Route("/project/{projectId:int}/changelog")]
    public partial class ChangeLog : IDisposable
    {
        /// <summary>
        /// Bound from the route; it sets the layout's project and selects which change log page is
        /// fetched.
        /// </summary>
        [Parameter]
        public int projectId { get; set; }

        [Inject]
        private IConfiguration configuration { get; set; }

        /// <summary>
        /// Cascaded layout that supplies the project status and number through its Dto and raises
        /// DtoUpdated; it is dereferenced without null checks, so it must be present.
        /// </summary>
        [CascadingParameter(Name = "Layout")]
        public MainLayoutSideBarNav Layout { get; set; }

        [Inject] private IModalService modalService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private IToastService toastService { get; set; }
        [Inject] private CoreAuthorizedClient coreAuthorizedClient { get; set; }
        [Inject] private IStringLocalizer<SharedResource> SharedLocalizer { get; set; }

        /// <summary>
        /// Dto is the editable copy bound to editContext; DtoOriginal is the last loaded or saved
        /// server state, and the two are compared to detect edits.
        /// </summary>
        public ProjectChangeLogsDto Dto { get; set; }
        public ProjectChangeLogsDto DtoOriginal { get; set; }
        /// <summary>
        /// Lookup data for the page; its status type lookups feed both dialogs, which assume it is
        /// non-null.
        /// </summary>
        public ChangeLogListDataDto ListData { get; set; }

        /// <summary>
        /// Stays null until CalculateContractTotals runs with UseProposalData false; it is passed
        /// as-is to the dialogs.
        /// </summary>
        public FinancialsDto? ContractFinancials { get; set; }

        /// <summary>
        /// Delegates to the child list, so changeList must already be assigned when this runs.
        /// </summary>
        private void ResetFilters()
        {
            changeList.ResetFilters();
        }

        /// <summary>
        /// True while Save is working; every exit path inside Save's changed-data branch sets it
        /// back to false.
        /// </summary>
        private bool IsSaving { get; set; } = false;

        /// <summary>
        /// Both flags are only ever set to true, in DtoUpdated; nothing here resets them
        /// afterwards.
        /// </summary>
        public bool UseProposalData { get; set; } = false;
        public bool UsePreContractData { get; set; } = false;
        private string PageTitle { get; set; } = SharedResource.ChangeLog;

        private bool ShowTotalsSection { get; set; } = true;

        /// <summary>
        /// True only when Dto exists and differs from DtoOriginal; when Dto is null the comparison
        /// yields null, and null == false is false, so no change is reported.
        /// </summary>
        private bool dataUpdated => Dto?.Equals(DtoOriginal) == false;

        protected override async Task OnInitializedAsync()
        {
            elranixUri = configuration.GetValue<string>("ElraNixUri");

            Layout.SetProjectId(projectId);

            // On a null response the method returns early, leaving ListData, Dto and editContext
            // unset.
            var changeLogPageDto = await coreAuthorizedClient.GetProjectChangeLogPage(projectId);

            if (changeLogPageDto is null)
            {
                return;
            }

            ListData = changeLogPageDto.ChangeLogListDataDto;
            DtoOriginal = changeLogPageDto.ProjectChangeLogsDto;

            // Without original data no working copy, edit context or layout subscription is
            // created.
            if (DtoOriginal != null)
            {
                //need a deep copy that is of a different reference in order to track if anything in the data has been changed. (record doesnt do this for the read only list<>
                Dto = DtoOriginal.SerializeJson().DeserializeJson<ProjectChangeLogsDto>();

                // Field changes re-render the page so that change-dependent UI can refresh.
                editContext = new EditContext(Dto);
                editContext.OnFieldChanged += EditContext_OnFieldChanged;
                // The same two handlers are removed in Dispose; StateHasChanged re-renders after
                // the recalculation done by DtoUpdated.
                Layout.DtoUpdated += DtoUpdated;
                Layout.DtoUpdated += StateHasChanged;

                // Applies the current status immediately when the layout already holds its project
                // data, rather than waiting for the next event.
                if (Layout.Dto != null)
                {
                    DtoUpdated();
                }
            }
        }

        /// <summary>
        /// The two status checks are independent, so a status in both lists sets both flags.
        /// CalculateContractTotals runs last and returns immediately in proposal mode.
        /// </summary>
        private void DtoUpdated()
        {
            if (Statuses.PipelineStatuses.Contains(Layout.Dto!.ProjectStatusTypeId))
            {
                PageTitle = $"Estimate {SharedLocalizer["ChangeLog"]}";
                UseProposalData = true;
                CalculateUpdatedProposalTotals();
            }

            if (Statuses.PreContractStatuses.Contains(Layout.Dto!.ProjectStatusTypeId))
            {
                UsePreContractData = true;
            }

            CalculateContractTotals();
        }

        private void EditContext_OnFieldChanged(object sender, FieldChangedEventArgs e) => StateHasChanged();

        private void ShowHideTotalsSection() => ShowTotalsSection = !ShowTotalsSection;

        /// <summary>
        /// Recomputes the financials, then passes only change logs whose current status is
        /// SentToClient or ApprovedAndPartOfContract. For example, logs with statuses Included,
        /// SentToClient and ApprovedAndPartOfContract reduce to the last two. A null Dto gives an
        /// empty list.
        /// </summary>
        private void ShowChangeLogDetailsDialog()
        {
            CalculateContractTotals();

            var changeLogDtos = Dto?.ChangeLogs ?? new List<ChangeLogDto>();
            var allowedStatusTypes = ListData.ChangeLogStatusTypeLookups
                                             .Where(x => x.ChangeLogStatusTypeId == ChangeLogStatusTypeEnum.SentToClient ||
                                                         x.ChangeLogStatusTypeId == ChangeLogStatusTypeEnum.ApprovedAndPartOfContract)
                                             .ToList();
            // Reduces the filtered lookups to a distinct set of status ids used to filter the
            // change logs.
            var availableStatusTypes = allowedStatusTypes
                                             .Select(x => x.ChangeLogStatusTypeId)
                                             .Distinct()
                                             .ToArray();

            changeLogDtos = changeLogDtos
                            .Where(x => availableStatusTypes.Contains(x.CurrentStatus))
                            .ToList();

            var parameters = new ModalParameters {
                {"ProjectNumber", Layout.Dto?.ProjectNumber ?? string.Empty},
                {"ContractFinancials", ContractFinancials!},
                {"ChangeLogs", changeLogDtos},
                {"StatusTypes", allowedStatusTypes},
            };

            // The modal is shown without awaiting its result.
            modalService.Show<ChangeLogDetailsDialog>($"{SharedLocalizer["ChangeLog"]} – Details", parameters, new ModalOptions() { UseCustomLayout = true });
        }

        /// <summary>
        /// Passes every non-blank, non-removed change log with all status lookups; unlike the
        /// details dialog this requires Dto to be non-null.
        /// </summary>
        private void ShowChangeLogReportDialog()
        {
            CalculateContractTotals();

            var parameters = new ModalParameters {
                {"ProjectNumber", Layout.Dto?.ProjectNumber ?? string.Empty},
                {"ContractFinancials", ContractFinancials},
                {"ChangeLogs", Dto.ChangeLogs.Where(x => !x.IsBlankLine && !x.Removed).ToList()},
                {"StatusTypes", ListData.ChangeLogStatusTypeLookups},
            };

            modalService.Show<ChangeLogDetailsDialog>($"{SharedLocalizer["ChangeLog"]} Report", parameters, new ModalOptions() { UseCustomLayout = true });
        }

        /// <summary>
        /// Calculate the Contract Totals
        /// If we are Using Proposal Data, this is ignored.
        /// </summary>
        private void CalculateContractTotals()
        {
            if (UseProposalData)
            {
                return;
            }

            // Pre-contract statuses use the pre-contract calculation and all other non-proposal
            // statuses use the post-contract one, both over the full change log list.
            ContractFinancials = UsePreContractData ? FinancialsDto.GetPreContractFinancials(Dto!.ChangeLogs) : FinancialsDto.GetPostContractFinancials(Dto!.ChangeLogs);
        }

        /// <summary>
        /// For each proposal, matches change logs that selected it. Included ones set NewVersion
        /// and a "Total Included" line, and Submitted ones a "Total Pending" line. For example,
        /// Included logs priced 100 and 50 plus a Submitted log priced 30 give
        /// NewVersion.TotalValue 150, Total Included 150 and Total Pending 30.
        /// </summary>
        private void CalculateUpdatedProposalTotals()
        {
            if (!UseProposalData)
            {
                return;
            }

            foreach (var proposal in Dto.ProposalListDto.ProposalDtos)
            {
                // Sums every numeric property over the matching logs with CurrentStatus left out
                // of the aggregate; only the price, cost, labor cost and labor hours of the result
                // are used.
                var newVersion = Dto.ChangeLogs
                                    .Where(x => x.SelectedProposals.Contains(proposal.ProposalId) && x.CurrentStatus == ChangeLogStatusTypeEnum.Included)
                                    .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, new[] { nameof(ChangeLogDto.CurrentStatus) });

                // Creates the new version line on first use and overwrites its four values on each
                // later call.
                proposal.NewVersion ??= new FinancialLineItemDto();

                proposal.NewVersion!.TotalValue = newVersion.SubmittedPrice;
                proposal.NewVersion.Cost = newVersion.EstimatedCost;
                proposal.NewVersion.LaborCost = newVersion.EstimatedLaborCost;
                proposal.NewVersion.LaborHours = newVersion.EstimatedLaborHours;

                // Created once per proposal; the primary proposal's label is overridden with
                // "PRIMARY PROPOSAL".
                proposal.FinancialsDto ??= FinancialsDto.CreateFinancials(
                                            isPostContract: false,
                                            lineItemNameLabelOverride: proposal.IsPrimaryProposal ? "PRIMARY PROPOSAL" : ""
                                            );

                // The line items are replaced on every call so repeated calculations never
                // accumulate duplicate totals.
                proposal.FinancialsDto.FinancialLineItems = new List<FinancialLineItemDto>();

                // Grouping on a constant key yields one group when any log matches; with no
                // matches FirstOrDefault returns null and a zero line is used, so each proposal
                // always ends with exactly two line items.
                var includedItemTotal = Dto.ChangeLogs
                                        .Where(x => x.SelectedProposals.Contains(proposal.ProposalId) && x.CurrentStatus == ChangeLogStatusTypeEnum.Included)
                                        .GroupBy(x => 1)
                                        .Select(g => new FinancialLineItemDto()
                                            {
                                                LineItemName = "Total Included:",
                                                TotalValue = g.Sum(s => s.SubmittedPrice),
                                                Cost = g.Sum(s => s.EstimatedCost),
                                                LaborCost = g.Sum(s => s.EstimatedLaborCost),
                                                LaborHours = g.Sum(s => s.EstimatedLaborHours),
                                            })
                                        .FirstOrDefault() ?? new FinancialLineItemDto
                                            {
                                                LineItemName = "Total Included:",
                                                TotalValue = 0,
                                                Cost = 0,
                                                LaborCost = 0,
                                                LaborHours = 0,
                                            };

                proposal.FinancialsDto.FinancialLineItems.Add(includedItemTotal);

                var pendingItemTotal = Dto.ChangeLogs
                                        .Where(x => x.SelectedProposals.Contains(proposal.ProposalId) && x.CurrentStatus == ChangeLogStatusTypeEnum.Submitted)
                                        .GroupBy(x => 1)
                                        .Select(g => new FinancialLineItemDto()
                                            {
                                                LineItemName = "Total Pending:",
                                                TotalValue = g.Sum(s => s.SubmittedPrice),
                                                Cost = g.Sum(s => s.EstimatedCost),
                                                LaborCost = g.Sum(s => s.EstimatedLaborCost),
                                                LaborHours = g.Sum(s => s.EstimatedLaborHours),
                                            })
                                        .FirstOrDefault() ?? new FinancialLineItemDto
                                            {
                                                LineItemName = "Total Pending:",
                                                TotalValue = 0,
                                                Cost = 0,
                                                LaborCost = 0,
                                                LaborHours = 0,
                                            };

                proposal.FinancialsDto.FinancialLineItems.Add(pendingItemTotal);
            }
        }

        /// <summary>
        /// An unchanged Dto only shows an info toast. Otherwise the steps run in order: the
        /// completion check, recalculation, proposal confirmation, cleanup, the server save and a
        /// reset of the working copy.
        /// </summary>
        private async Task Save()
        {
            if (dataUpdated)
            {
                IsSaving = true;

                // A complete project needs at least one change log whose selected change order is
                // numbered "Contract" with status ApprovedAndPartOfContract; otherwise the alert
                // is awaited and the save stops.
                if (Layout.Dto!.ProjectStatusTypeId == ProjectStatusTypeEnum.Complete)
                {
                    var hasContractLineItem = Dto.ChangeLogs.Any(x => x.SelectedChangeOrder is { ExternalChangeOrderNumber: "Contract" } && x.CurrentStatus == ChangeLogStatusTypeEnum.ApprovedAndPartOfContract);

                    if (!hasContractLineItem)
                    {
                        var parameters = new ModalParameters();
                        parameters.Add("MainText", "At least one line item must approved and part of the Contract!");

                        await modalService.Show<AlertDialog>(
                                                                "No Items Selected to be Contract!",
                                                                parameters,
                                                                new ModalOptions() { UseCustomLayout = true }
                                                            ).Result;

                        IsSaving = false;
                        return;
                    }
                }

                // Recalculates first so that FinancialsHaveChanged reflects the latest change log
                // edits.
                CalculateUpdatedProposalTotals();

                // Only applies in proposal mode, when an issued proposal's financials have
                // changed. Cancelling the dialog aborts the save; otherwise the proposal list
                // returned by the dialog replaces the current one.
                if (UseProposalData && Dto.ProposalListDto.ProposalDtos.Any(x => x.FinancialsHaveChanged && x.StatusTypeId == ProjectStatusTypeEnum.Issued))
                {
                    var parameters = new ModalParameters();
                    parameters.Add("ProposalList", Dto.ProposalListDto);

                    var confirmDialog = modalService.Show<ProposalVersionChangeDialog>(
                                                "Proposal Has Changed.",
                                                parameters,
                                                new ModalOptions() { UseCustomLayout = true }
                                            );

                    var result = await confirmDialog.Result;

                    if (result.Cancelled)
                    {
                        IsSaving = false;
                        return;
                    }

                    Dto.ProposalListDto = (ProposalListDto)result.Data;
                }

                Dto.ChangeLogs = Dto.ChangeLogs //remove all blank lines when saving. 
                                    .Where(x => !x.IsBlankLine && //remove all blank lines
                                                !x.Removed) //do not save CLOs that we removed
                                    .ToList();

                //Set project status to the same as what it is now.
                Dto.ProjectStatus = Layout.Dto.ProjectStatusTypeId;

                // A null result is treated as failure and leaves DtoOriginal unchanged.
                var savedDto = await coreAuthorizedClient.SaveProjectChangeLogs(Dto);

                if (savedDto != null)
                {
                    // Refreshes the layout's project header after a successful save.
                    Layout.LoadProjectHeader();

                    DtoOriginal = savedDto;
                    toastService.ShowSuccess("Save Successful");

                    // A fresh deep copy again separates the working data from the saved original,
                    // so dataUpdated starts out false.
                    Dto = DtoOriginal.SerializeJson().DeserializeJson<ProjectChangeLogsDto>();

                    var updatedChangeOrders = Dto.ChangeLogs
                                                .Where(w => w.SelectedChangeOrder != null)
                                                .Select(s => s.SelectedChangeOrder).ToList();

                    var projectTags = Dto.ChangeLogs
                                .Where(w => w.ProjectTags != null)
                                .SelectMany(s => s.ProjectTags).ToList();

                    // Hands the saved change orders and the tags of all change logs to the list so
                    // that its lookup data matches the saved records.
                    changeList.UpdateListDataDtoWithIds(updatedChangeOrders, projectTags);

                    // Dto is now a new instance, so a new edit context is built for it and the
                    // field-change handler is attached again.
                    editContext = new EditContext(Dto);
                    editContext.OnFieldChanged += EditContext_OnFieldChanged;

                    // Recomputes both kinds of totals for the new Dto; each method returns early
                    // in the mode it does not serve.
                    CalculateUpdatedProposalTotals();
                    CalculateContractTotals();
                }
                else
                {
                    toastService.ShowError("There was an error saving your change log.  Please try again");
                }

                IsSaving = false;
            }
            else
            {
                toastService.ShowInfo("No Changes Detected.");
            }
        }

        /// <summary>
        /// Detaches both layout handlers so the layout stops calling into this page once it is
        /// disposed.
        /// </summary>
        void IDisposable.Dispose()
        {
            Layout.DtoUpdated -= DtoUpdated;
            Layout.DtoUpdated -= StateHasChanged;
        }

        private ChangeLogList changeList;

        /// <summary>
        /// Recreated on load and after each successful save so it always tracks the current Dto
        /// instance.
        /// </summary>
        private EditContext editContext;

        /// <summary>
        /// Filled from the "ElraNixUri" configuration value during initialization.
        /// </summary>
        private string elranixUri;
    }
}
