using MELVATIA.Common.Enums;

namespace MELVATIA.Model.ElraNix;

/// <summary>
/// Base entity of a proposal.
/// </summary>
public class ProposalBase
{
    /// <summary>
    /// Gets or sets the proposal id.
    /// </summary>
    public int ProposalId { get; set; }

    /// <summary>
    /// Gets or sets the project id.
    /// </summary>
    public int ProjectId { get; set; }

    /// <summary>
    /// Gets or sets the proposal number.
    /// </summary>
    public string ProposalNumber { get; set; }

    /// <summary>
    /// Gets or sets whether this is the project's primary proposal.
    /// </summary>
    public bool IsPrimaryProposal { get; set; }

    /// <summary>
    /// Gets or sets the status of the proposal.
    /// </summary>
    public ProjectStatusTypeEnum StatusTypeId { get; set; }
}
