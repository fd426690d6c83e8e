/*
 * Holds one project row for an action flag, with a display name for each column. Dates are stored
 * as raw values and exposed as strings formatted by ToMELVATIADateString, while StartDate is
 * already held as text.
 */
using MELVATIA.Common.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Outputs;
public class ActionFlagLineItemDto
{
    public int ProjectId { get; set; }

    [Display(Name = "Project Coordinator")]
    public string? ProjectCoordinator { get; set; }

    [Display(Name = "Project Manager")]
    public string? ProjectManager { get; set; }

    [Display(Name = "Proposal Number")]
    public string ProposalNumber { get; set; }

    [Display(Name = "Project Number")]
    public string ProjectNumber { get; set; }

    [Display(Name = "Name")]
    public string Name { get; set; }

    [Display(Name = "First Name")]
    public string? FirstName { get; set; }
    [Display(Name = "Last Name")]
    public string? LastName { get; set; }

    public DateTimeOffset CreatedDate { get; set; }
    [Display(Name = "Created")]
    public string CreatedDateString => CreatedDate.ToMELVATIADateString();

    [Display(Name = "Start Date")]
    public string? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    [Display(Name = "End Date")]
    public string? EndDateString => EndDate?.ToMELVATIADateString();

    public DateTime? ExpectedStartDate { get; set; }
    [Display(Name = "Expected Start Date")]
    public string? ExpectedStartDateString => ExpectedStartDate?.ToMELVATIADateString();

    public DateTime? ExpectedEndDate { get; set; }
    [Display(Name = "Expected End Date")]
    public string? ExpectedEndDateString => ExpectedEndDate?.ToMELVATIADateString();
}
