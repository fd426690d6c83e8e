/*
 * FluentValidation rules for a bid. The change logs and the customer must be present and must pass
 * their own validators. A bid due date is required when the status is Lost, Bidding or any backlog
 * status. A contract is validated only for backlog statuses.
 */
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Extensions;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Model.ElraNix;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class BiddingDtoValidator : FluentValidation.AbstractValidator<BiddingDto>
{
    public BiddingDtoValidator()
    {
        RuleFor(p => p.ProjectChangeLogsDto).NotNull().SetValidator(new ProjectChangeLogsDto.ProjectChangeLogsDtoValidator());

        RuleFor(x => x.CustomerDto)
            .NotNull().SetValidator(new CustomerDtoValidator())
            .WithMessage("{PropertyName} is required.");

        When(x => x.StatusTypeId == ProjectStatusTypeEnum.Lost || x.StatusTypeId == ProjectStatusTypeEnum.Bidding || Statuses.BacklogStatuses.Contains(x.StatusTypeId), () => {
            RuleFor(p => p.BidDueDate)
                .NotEmpty()
                .WithMessage("{PropertyName} is required.");
        });

        // The outer condition already requires a contract, so the inner NotNull never fails, and a
        // missing contract is accepted in every status.
        When(x => x.ContractDto is not null && Statuses.BacklogStatuses.Contains(x.StatusTypeId), () =>
        {
            RuleFor(p => p.ContractDto).NotNull().SetValidator(new ContractDtoValidator());
        });
    }
}
