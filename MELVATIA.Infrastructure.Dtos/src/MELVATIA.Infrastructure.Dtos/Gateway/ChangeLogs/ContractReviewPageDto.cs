/*
 * Gathers what a contract review page shows: change logs, list data, project lists, the contract
 * financials table and the project, plus the reviewer's agreement flag. The nested validator
 * checks the change logs and project through their own validators and refuses the page until
 * ReviewAndAgree is true.
 */
using System;
using System.Collections.Generic;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;
using System.ComponentModel.DataAnnotations;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs
{
    public class ContractReviewPageDto
    {
        public ProjectChangeLogsDto ProjectChangeLogsDto { get; set; }
        public ChangeLogListDataDto ChangeLogListDataDto { get; set; }
        public ZENVIVIOProjectListsDto ZENVIVIOProjectLists { get; set; }
        public FinancialsDto ContractFinancials { get; set; }
        public ProjectDto ZENVIVIOProjectDto { get; set; }

        [Display(Name = "I have reviewed and agree that all contract log items with an included status are part of the contract.")]
        public bool ReviewAndAgree { get; set; }

        public ContractReviewPageDto()
        {
            // Pre-fills the column labels and an empty line item list so a newly built page
            // already has a financials table to add rows to.
            ContractFinancials = new FinancialsDto()
            {
                LineItemNameLabel = "",
                LaborHoursLabel = "Labor Hours",
                LaborCostLabel = "Labor Cost",
                CompositeRateLabel = "Composite Rate",
                CostLabel = "Total Cost",
                ProfitMarginLabel = "Profit Margin",
                TotalValueLabel = "Total Contract Value",
                FinancialLineItems = new List<FinancialLineItemDto>()
            };
        }

        public class ContractReviewPageDtoValidator : AbstractValidator<ContractReviewPageDto>
        {
            public ContractReviewPageDtoValidator() 
            {
                RuleFor(r => r.ProjectChangeLogsDto)
                .SetValidator(new ProjectChangeLogsDto.ProjectChangeLogsDtoValidator());

                // Rejects false, which is also the value of an agreement flag that was never set.
                RuleFor(x => x.ReviewAndAgree).Must(x => x.Equals(true)).WithMessage("You must review and agree the changes before proceeding.");

                // NotNull makes the project mandatory; ContractFinancials, ChangeLogListDataDto
                // and ZENVIVIOProjectLists have no rules here.
                RuleFor(x => x.ZENVIVIOProjectDto)
                .SetValidator(new Dtos.ZENVIVIO.ProjectDtoValidator())
                .NotNull();
            }
        }
}
}
