using MELVATIA.Common.Enums;

namespace MELVATIA.Common.Constants;

/// <summary>
/// Groups of project statuses, and the statuses a project may move to.
/// </summary>
public static class Statuses
{
    /// <summary>
    /// Statuses of a project that is being bid.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] PipelineStatuses = [ProjectStatusTypeEnum.Bidding, ProjectStatusTypeEnum.Issued];

    /// <summary>
    /// The pipeline statuses and a requested project.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] PipelineStatusesPlusRequested = [ProjectStatusTypeEnum.Requested, .. PipelineStatuses];

    /// <summary>
    /// Statuses of a project before its contract.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] PreContractStatuses = [.. PipelineStatusesPlusRequested, ProjectStatusTypeEnum.Lost];

    /// <summary>
    /// Statuses of a project that has been won and is not finished: it has a contract.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] BacklogStatuses = [ProjectStatusTypeEnum.Awarded, ProjectStatusTypeEnum.Contracted];

    /// <summary>
    /// Statuses of a project that is finished one way or another.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] ArchivedStatuses = [ProjectStatusTypeEnum.Complete, ProjectStatusTypeEnum.Lost];

    /// <summary>
    /// Statuses of a project that is not archived.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] CurrentStatuses = [.. PipelineStatusesPlusRequested, .. BacklogStatuses];

    /// <summary>
    /// Statuses in which the project setup may no longer be changed.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] LockProjectSetupStatuses = [ProjectStatusTypeEnum.Complete];

    /// <summary>
    /// Statuses in which the ElraNix proposals may no longer be changed.
    /// </summary>
    public static readonly ProjectStatusTypeEnum[] LockElraNixProposalsStatuses = [.. BacklogStatuses, .. ArchivedStatuses];

    /// <summary>
    /// The statuses a project in the given status may be set to: its own, the ones after it, and the one it came from.
    /// </summary>
    public static ProjectStatusTypeEnum[] GetAvailableStatuses(ProjectStatusTypeEnum current, ProjectStatusTypeEnum? previous)
    {
        // Complete, Lost and any other status fall to the empty case, so only the current and
        // previous statuses are offered.
        ProjectStatusTypeEnum[] next = current switch
        {
            ProjectStatusTypeEnum.Requested => [ProjectStatusTypeEnum.Bidding, ProjectStatusTypeEnum.Awarded, ProjectStatusTypeEnum.Lost],
            ProjectStatusTypeEnum.Bidding => [ProjectStatusTypeEnum.Issued, ProjectStatusTypeEnum.Awarded, ProjectStatusTypeEnum.Lost],
            ProjectStatusTypeEnum.Issued => [ProjectStatusTypeEnum.Awarded, ProjectStatusTypeEnum.Lost],
            ProjectStatusTypeEnum.Awarded => [ProjectStatusTypeEnum.Contracted, ProjectStatusTypeEnum.Complete],
            ProjectStatusTypeEnum.Contracted => [ProjectStatusTypeEnum.Complete],
            _ => []
        };
        // Distinct drops a previous status equal to the current one, and Order sorts by enum
        // value, not by listing order. For example, Bidding with previous Requested gives
        // Requested, Bidding, Issued, Awarded, Lost.
        return [.. new[] { current }.Concat(next).Concat(previous.HasValue ? [previous.Value] : []).Distinct().Order()];
    }
}
