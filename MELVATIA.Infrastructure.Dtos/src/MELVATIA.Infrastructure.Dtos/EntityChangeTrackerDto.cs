/*
 * Turns a change-tracker record's serialized change data into readable change-log entries.
 * SetupChangeLogChangeTracking deserializes the inherited Data into DataObj and then picks a
 * helper by EntityName. The helpers walk DataObj.PropertyChanges, replacing raw ids in From and To
 * with display text from the lookup lists in ChangeLogListDataDto, or folding related values into
 * a label, and they rename the properties they handle. DataObj is the shared state, so the helpers
 * only work once that deserialization has run. A final filter drops properties whose names still
 * end in "Id", which removes the ids the helpers left under their raw names. DateTimeAndName pairs
 * the creation time, shown in local time, with the creator's name.
 */
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.SerializedObjects;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Projects;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using static MELVATIA.Common.Constants.DisplaySchemes;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// Entity Change Tracker Data Transfer Object.  Inherits common properties from the <see cref="EntityChangeTrackerBase"/>
    /// </summary>
    public class EntityChangeTrackerDto : EntityChangeTrackerBase
    {
        /// <summary>
        /// Contains serialized objects for specific data from within the class.
        /// </summary>
        public ObjectPropertyChangeTracker? DataObj { get; set; }

        /// <summary>
        /// Add display name to object.
        /// </summary>
        [Display(Name = "Created By Name")]
        public string? CreatedByName { get; set; }

        /// <summary>
        /// Gets or sets the database object.
        /// </summary>
        public object? DbObj { get; set; }

        /// <summary>
        /// Formatted DateTimeAndName
        /// </summary>
        public string DateTimeAndName { get => $"{CreatedDateTime.ToLocalTime().ToMELVATIADateTimeString()} ({CreatedByName})"; }

        /// <summary>
        /// Setups the change log change tracking.
        /// </summary>
        /// <param name="listDataDto">The list dto.</param>
        public void SetupChangeLogChangeTracking(ChangeLogListDataDto listDataDto)
        {
            // With no lookup data the method returns before touching DataObj, so DataObj keeps
            // whatever value it already had.
            if (listDataDto is null) { return; }

            // Data holds the JSON of the changed properties. Every helper below reads and rewrites
            // the PropertyChanges of this object, so it must be set before the switch.
            DataObj = TextJsonSerializer.DeserializeJson<ObjectPropertyChangeTracker>(Data);

            // The entity name decides which raw ids can be translated. Entities without a case go
            // straight to the id filter, so their non-id changes keep their stored property names.
            switch (EntityName)
            {
                case "ChangeLog":
                    SetupChangeLog(listDataDto);
                    break;
                case "ChangeLogCostCode":
                    SetupChangeLogCostCode(listDataDto);
                    break;
                case "ChangeLogNote":
                    // Note entries show no property changes. Returning here also skips the id
                    // filter below, which reads DataObj.
                    DataObj = null;
                    return;
                case "ChangeLogStatus":
                    SetupChangeLogStatus(listDataDto);
                    break;
                case "ProjectTag":
                    SetupProjectTag(listDataDto);
                    break;
                default:
                    break;
            }

            // remove id properties
            DataObj.PropertyChanges = DataObj.PropertyChanges.Where(w => !w.Name.EndsWith("Id")).ToList();
        }

        /// <summary>
        /// Setups the change log.
        /// </summary>
        /// <param name="listDataDto">The list dto.</param>
        private void SetupChangeLog(ChangeLogListDataDto listDataDto)
        {
            foreach (var c in DataObj.PropertyChanges)
            {
                // Only properties whose names end in "Id" are candidates for translation here.
                // Other changes pass through untouched.
                if (c.Name.EndsWith("Id"))
                {
                    switch (c.Name)
                    {
                        // Each case reads the stored value's text as an int, and int.Parse throws
                        // on non-numeric text. It then finds the matching lookup entry and, if one
                        // exists, replaces the value with that entry's text; when nothing matches,
                        // the raw id stays. For example, a To of "7" becomes the name of the
                        // project type whose WorkTypeLookupId is 7.
                        case "WorkTypeLookupId":
                            if (c.To is not null)
                            {
                                var to = listDataDto.ProjectTypes.FirstOrDefault(w => w.WorkTypeLookupId == int.Parse(c.To.ToString()))!;
                                if (to is not null)
                                {
                                    c.To = to.Name;
                                }
                            }
                            if (c.From is not null)
                            {
                                var from = listDataDto.ProjectTypes.FirstOrDefault(w => w.WorkTypeLookupId == int.Parse(c.From.ToString()))!;
                                if (from is not null)
                                {
                                    c.From = from.Name;
                                }
                            }
                            // The label is set even when a lookup missed. Because the new name has
                            // no "Id" suffix, this change survives the final filter in
                            // SetupChangeLogChangeTracking.
                            c.Name = "Project Type";
                            break;
                        case "ChangeLogImpactLookupId":
                            if (c.To is not null)
                            {
                                var to = listDataDto.ChangeLogImpacts.FirstOrDefault(w => w.Value == int.Parse(c.To.ToString()))!;
                                if (to is not null)
                                {
                                    c.To = to.Text;
                                }
                            }
                            if (c.From is not null)
                            {
                                var from = listDataDto.ChangeLogImpacts.FirstOrDefault(w => w.Value == int.Parse(c.From.ToString()))!;
                                if (from is not null)
                                {
                                    c.From = from.Text;
                                }
                            }
                            c.Name = "Impact";
                            break;
                        case "ChangeLogReasonLookupId":
                            if (c.To is not null)
                            {
                                var to = listDataDto.ChangeLogReasons.FirstOrDefault(w => w.Value == int.Parse(c.To.ToString()))!;
                                if (to is not null)
                                {
                                    c.To = to.Text;
                                }
                            }
                            if (c.From is not null)
                            {
                                var from = listDataDto.ChangeLogReasons.FirstOrDefault(w => w.Value == int.Parse(c.From.ToString()))!;
                                if (from is not null)
                                {
                                    c.From = from.Text;
                                }
                            }
                            c.Name = "Reason Type";
                            break;
                        case "ChangeLogRequestedByLookupId":
                            if (c.To is not null)
                            {
                                var to = listDataDto.ChangeLogRequestedBys.FirstOrDefault(w => w.Value == int.Parse(c.To.ToString()))!;
                                if (to is not null)
                                {
                                    c.To = to.Text;
                                }
                            }
                            if (c.From is not null)
                            {
                                var from = listDataDto.ChangeLogRequestedBys.FirstOrDefault(w => w.Value == int.Parse(c.From.ToString()))!;
                                if (from is not null)
                                {
                                    c.From = from.Text;
                                }
                            }
                            c.Name = "Requested By";
                            break;
                        // Change orders are shown by their external change order number rather
                        // than the internal ChangeOrderId.
                        case "ChangeOrderId":
                            if (c.To is not null)
                            {
                                var to = listDataDto.ChangeOrders.FirstOrDefault(w => w.ChangeOrderId == int.Parse(c.To.ToString()))!;
                                if (to is not null)
                                {
                                    c.To = to.ExternalChangeOrderNumber!;
                                }
                            }
                            if (c.From is not null)
                            {
                                var from = listDataDto.ChangeOrders.FirstOrDefault(w => w.ChangeOrderId == int.Parse(c.From.ToString()))!;
                                if (from is not null)
                                {
                                    c.From = from.ExternalChangeOrderNumber!;
                                }
                            }
                            c.Name = "Change Order";
                            break;
                        // Unrecognised id properties keep their name, so the id filter in
                        // SetupChangeLogChangeTracking drops them.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Setups the change log cost code.
        /// </summary>
        /// <param name="listDataDto">The list dto.</param>
        private void SetupChangeLogCostCode(ChangeLogListDataDto listDataDto)
        {
            foreach (var c in DataObj.PropertyChanges)
            {
                // Cost code changes carry no readable name of their own, so their labels borrow
                // the cost code from the CostCodeLookupId change in the same list.
                switch (c.Name)
                {
                    case "EstimatedCost":
                        var costCodeLookUpForEstimatedCost = DataObj.PropertyChanges.FirstOrDefault(w => w.Name == "CostCodeLookupId")!;
                        // This default is kept only when the record has no CostCodeLookupId change
                        // at all.
                        var costCodeOptionText = "(N/A)";
                        if (costCodeLookUpForEstimatedCost is not null)
                        {
                            // Only the new (To) cost code id is used. If no cost code matches,
                            // Text is null and the label below ends as "Cost Code - " with nothing
                            // after it. For example, CostCodeLookupId To 12, where cost code 12
                            // has the text "Labor", gives "Cost Code - Labor".
                            costCodeOptionText = listDataDto.CostCodes.FirstOrDefault(w => w.Value == int.Parse(costCodeLookUpForEstimatedCost.To!.ToString()))?.Text;
                        }
                        c.Name = $"Cost Code - {costCodeOptionText}";
                        break;
                    case "IsActive":
                        var costCodeIsActiveLookUp = DataObj.PropertyChanges.FirstOrDefault(w => w.Name == "CostCodeLookupId")!;
                        var costCodeIsActiveOptionText = "(N/A)";
                        if (costCodeIsActiveLookUp is not null)
                        {
                            costCodeIsActiveOptionText = listDataDto.CostCodes.FirstOrDefault(w => w.Value == int.Parse(costCodeIsActiveLookUp.To!.ToString()))?.Text;
                        }
                        // This uses the same lookup as the EstimatedCost case, with " - IsActive"
                        // appended so the two changes stay distinct. The CostCodeLookupId change
                        // itself is not renamed, so the id filter removes it afterwards.
                        c.Name = $"Cost Code - {costCodeIsActiveOptionText} - IsActive";

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Setups the change log status.
        /// </summary>
        /// <param name="listDataDto">The list dto.</param>
        private void SetupChangeLogStatus(ChangeLogListDataDto listDataDto)
        {
            foreach (var c in DataObj.PropertyChanges)
            {
                switch (c.Name)
                {
                    // Status type ids are enum values, so they are converted through the enum's
                    // display name instead of through a lookup list.
                    case "ChangeLogStatusTypeId":
                        if (c.To is not null)
                        {
                            // Enum.TryParse accepts either a member name in any letter case or
                            // numeric text. A value that fails to parse is left as stored.
                            if (Enum.TryParse(c.To.ToString(), ignoreCase: true, out ChangeLogStatusTypeEnum toEnum))
                            {
                                c.To = toEnum.GetDisplayName();
                            }
                        }
                        if (c.From is not null)
                        {
                            if (Enum.TryParse(c.From.ToString(), ignoreCase: true, out ChangeLogStatusTypeEnum fromEnum))
                            {
                                c.From = fromEnum.GetDisplayName();
                            }
                        }
                        c.Name = "Status";
                        break;
                    // Unlike the status type, the status lookup id is resolved against the
                    // selectable status lookups, and it keeps its raw id when none matches.
                    case "ChangeLogStatusTypeLookupId":
                        if (c.To is not null)
                        {
                            var to = listDataDto.ChangeLogStatusTypeLookupsForSelection.FirstOrDefault(w => w.Value == int.Parse(c.To.ToString()))!;
                            if (to is not null)
                            {
                                c.To = to.Text;
                            }
                        }
                        if (c.From is not null)
                        {
                            var from = listDataDto.ChangeLogStatusTypeLookupsForSelection.FirstOrDefault(w => w.Value == int.Parse(c.From.ToString()))!;
                            if (from is not null)
                            {
                                c.From = from.Text;
                            }
                        }
                        c.Name = "Status Lookup";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Setups the project tag.
        /// </summary>
        /// <param name="listDataDto">The list dto.</param>
        private void SetupProjectTag(ChangeLogListDataDto listDataDto)
        {
            foreach (var c in DataObj.PropertyChanges)
            {
                if (c.Name == "TagId")
                {
                    // An added tag only has a new value and a deleted tag only an old one, so only
                    // that side is translated. Other change types are relabelled but not
                    // translated.
                    if (EntityChangeTrackerTypeId == EntityChangeTrackerTypeEnum.Added)
                    {
                        // A tag id that is missing from the list is shown as "(N/A)" rather than
                        // as the raw id.
                        c.To = listDataDto.Tags.FirstOrDefault(w => w.TagId == int.Parse(c.To.ToString()))?.Name ?? "(N/A)";
                    }
                    if (EntityChangeTrackerTypeId == EntityChangeTrackerTypeEnum.Deleted)
                    {
                        c.From = listDataDto.Tags.FirstOrDefault(w => w.TagId == int.Parse(c.From.ToString()))?.Name ?? "(N/A)";
                    }
                    // The label carries the change type, for example "Tag - " followed by the
                    // display name of Added, so that added and removed tags read differently in
                    // the log.
                    c.Name = $"Tag - {EntityChangeTrackerTypeId.GetDisplayName()}";
                }
            }
        }
    }
}
