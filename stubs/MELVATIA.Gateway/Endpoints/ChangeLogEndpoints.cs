// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using System.Text.Json;

using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Model.Enums;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ChangeLog pages. A save replaces the project's stored change logs with the sent ones: new change orders
/// and tags are created by their number or name, a new note becomes a note by the calling user.
/// </summary>
public static class ChangeLogEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapChangeLogEndpoints(this WebApplication app)
    {
        app.MapGet("project/{projectId:int}/changelog/page", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                if (data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId)?.ProjectSetupDto is not { } setup) return Results.NotFound();
                var logs = data.ChangeLogs.Where(c => c.ProjectId == projectId).ToList();
                return Results.Ok(new ChangeLogPageDto
                {
                    ProjectChangeLogsDto = new ProjectChangeLogsDto
                    {
                        ChangeLogs = logs,
                        ProjectStatus = setup.ProjectStatusTypeId,
                        ProposalListDto = new ProposalListDto
                        {
                            ProposalDtos = data.Proposals.Where(p => p.ProjectId == projectId).Select(p =>
                            {
                                var proposal = JsonSerializer.Deserialize<ProposalDto>(JsonSerializer.Serialize(p));
                                proposal.CustomerName ??= setup.CustomerDto?.Name;
                                if (proposal.StatusTypeId == 0) proposal.StatusTypeId = setup.ProjectStatusTypeId;
                                return proposal;
                            }).ToList(),
                        },
                    },
                    ChangeLogListDataDto = new ChangeLogListDataDto
                    {
                        ProjectTypes = data.WorkTypes.Where(w => w.IsActive).ToList(),
                        ChangeLogStatusTypeLookups = data.ChangeLogStatusTypes,
                        ChangeLogStatusTypeLookupsForSelection = data.ChangeLogStatusTypes.Where(s => s.IsActive)
                            .Select(s => new SelectOptionDto<int> { Value = s.ChangeLogStatusTypeLookupId, Text = s.Name }).ToList(),
                        CostCodes = data.CostCodes.Where(c => c.IsActive && c.CodeType != CodeTypeEnum.NACS).OrderBy(c => c.SortOrder)
                            .Select(c => new SelectOptionDto<int> { Value = c.CostCodeLookupId, Text = c.Name }).ToList(),
                        ChangeOrders = data.ChangeOrders.Where(c => c.ProjectId == projectId).ToList(),
                        Tags = logs.SelectMany(c => c.ProjectTags ?? []).DistinctBy(t => t.TagId).ToList(),
                        ChangeLogReasons = [],
                        ChangeLogImpacts = [],
                        ChangeLogRequestedBys = [],
                    },
                });
            }
        });
        app.MapPost("project/changelogs", (ProjectChangeLogsDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            var projectId = dto.ChangeLogs.Select(c => c.ProjectId).Concat(dto.ProposalListDto?.ProposalDtos?.Select(p => p.ProjectId) ?? []).FirstOrDefault(id => id > 0);
            lock (data)
            {
                if (!data.Projects.Any(p => p.ProjectSetupDto.Id == projectId)) return Results.NotFound();
                var logId = GatewayData.NextId(data.ChangeLogs.Select(c => c.ChangeLogId));
                var costCodeId = GatewayData.NextId(data.ChangeLogs.SelectMany(c => c.ChangeLogCostCodes ?? []).Select(c => c.ChangeLogCostCodeId));
                var noteId = GatewayData.NextId(data.ChangeLogs.SelectMany(c => c.Notes ?? []).Select(n => n.ChangeLogNoteId));
                var projectTagId = GatewayData.NextId(data.ChangeLogs.SelectMany(c => c.ProjectTags ?? []).Select(t => t.ProjectTagId));
                var tags = data.ChangeLogs.SelectMany(c => c.ProjectTags ?? []).ToList();
                data.ChangeLogs.RemoveAll(c => c.ProjectId == projectId);
                foreach (var log in dto.ChangeLogs)
                {
                    if (log.ChangeLogId == 0) log.ChangeLogId = logId++;
                    log.ProjectId = projectId;
                    if (log.SelectedChangeOrder is { } changeOrder)
                    {
                        log.SelectedChangeOrder = data.ChangeOrders.FirstOrDefault(c => c.ProjectId == projectId && c.ExternalChangeOrderNumber == changeOrder.ExternalChangeOrderNumber);
                        if (log.SelectedChangeOrder is null)
                        {
                            (changeOrder.ChangeOrderId, changeOrder.ProjectId) = (GatewayData.NextId(data.ChangeOrders.Select(c => c.ChangeOrderId)), projectId);
                            data.ChangeOrders.Add(log.SelectedChangeOrder = changeOrder);
                        }
                    }
                    foreach (var costCode in log.ChangeLogCostCodes ??= [])
                    {
                        if (costCode.ChangeLogCostCodeId == 0) costCode.ChangeLogCostCodeId = costCodeId++;
                        costCode.ChangeLogId = log.ChangeLogId;
                        costCode.Name = data.CostCodes.FirstOrDefault(c => c.CostCodeLookupId == costCode.CostCodeLookupId)?.Name;
                    }
                    if (!string.IsNullOrWhiteSpace(log.NewNote))
                    {
                        var now = DateTime.UtcNow;
                        (log.Notes ??= []).Add(new ChangeLogNoteDto { ChangeLogNoteId = noteId++, ChangeLogId = log.ChangeLogId, Note = log.NewNote, AuditFieldsDto = new() { CreatedDateTime = now, UpdatedDateTime = now, CreatedByName = context.User.Identity.Name, UpdatedByName = context.User.Identity.Name } });
                    }
                    log.NewNote = null;
                    foreach (var tag in log.ProjectTags ?? [])
                    {
                        if (tag.TagId == 0) tag.TagId = tags.FirstOrDefault(t => t.ProjectId == projectId && t.Name == tag.Name)?.TagId ?? GatewayData.NextId(tags.Select(t => t.TagId));
                        if (tag.ProjectTagId == 0) tag.ProjectTagId = projectTagId++;
                        (tag.ChangeLogId, tag.ProjectId) = (log.ChangeLogId, projectId);
                        tags.Add(tag);
                    }
                    data.ChangeLogs.Add(log);
                }
            }
            return Results.Ok(dto);
        });
    }
}
