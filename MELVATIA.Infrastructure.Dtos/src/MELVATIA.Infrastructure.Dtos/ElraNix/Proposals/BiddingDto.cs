/*
 * Holds bid data for one proposal version, with its customer, contract, change logs, work types
 * and view flags, and defines equality over the fields a user edits. Equals treats null text as an
 * empty string, compares the customer only by id through CustomerEquals, and compares the contract
 * through ContractEquals. For example, a null Notes value and an empty Notes value compare equal.
 */
using MELVATIA.Common;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Model.ElraNix;
using FluentValidation;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class BiddingDto : BiddingBase
{
    [Display(Name = "Customer")]
    [Required(ErrorMessage = "{0} is required.")]
    public CustomerDto CustomerDto { get; set; }

    public AuditFieldsDto AuditFieldsDto { get; set; }

    public string ProposalNumber { get; set; }

    [Display(Name = "Status")]
    public ProjectStatusTypeEnum StatusTypeId { get; set; }

    public List<int> WorkTypeIds { get; set; }

    public int ProjectId { get; set; }

    public bool IsPrimary { get; set; }

    public bool CustomerUpdated { get; set; }
    public bool StatusUpdated { get; set; }

    public bool IsUpdated { get; set; }
    public ContractDto ContractDto { get; set; }
    public ProjectChangeLogsDto ProjectChangeLogsDto { get; set; }

    public bool ReadOnlyVersion { get; set; }

    public bool UseSnapshotData { get; set; }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;

        if (obj is BiddingDto val)
        {
            // ContractEquals runs first. The CustomerDto null check guards the CustomerEquals
            // call, so a null customer on this side makes the result false even when the other
            // side's customer is also null. The static Equals on the change logs returns true when
            // both are null before it calls the instance Equals.
            if (ContractEquals(val.ContractDto) &&
                RevisionName.IfNullThenEmptyString() == val.RevisionName.IfNullThenEmptyString() &&
                BidDueDate == val.BidDueDate &&
                Notes.IfNullThenEmptyString() == val.Notes.IfNullThenEmptyString() &&
                Description.IfNullThenEmptyString() == val.Description.IfNullThenEmptyString() &&
                CustomerDto is not null && CustomerDto.CustomerEquals(val.CustomerDto?.Id) &&
                StatusTypeId == val.StatusTypeId &&
                Equals(ProjectChangeLogsDto, val.ProjectChangeLogsDto))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Both null counts as equal, and only this side null counts as unequal. When this side is set,
    /// the result comes from the contract's own Equals with dto, which may be null.
    /// </summary>
    public bool ContractEquals(ContractDto dto)
    {
        if (ContractDto is null && dto is null) return true;
        if (ContractDto is null && dto is not null) return false;
        return ContractDto.Equals(dto);
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
