/*
 * Carries a project id, the proposal to make primary, and status values for both the project and
 * the proposal, both typed as project statuses.
 */
using MELVATIA.Common.Enums;

namespace MELVATIA.Infrastructure.Dtos.ElraNix;

public class ProjectUpdatePrimaryProposalDto
{
    public int ProjectId { get; set; }
    public int PrimaryProposalId { get; set; }
    public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }
    public ProjectStatusTypeEnum ProposalStatusTypeId { get; set; }
}
