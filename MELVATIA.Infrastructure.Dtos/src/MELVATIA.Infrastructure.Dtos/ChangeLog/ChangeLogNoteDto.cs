/*
 * Adds audit data and a delete flag to a change log note, and builds a label of its local creation
 * time and creator name.
 */
using MELVATIA.Model;
using static MELVATIA.Common.Constants.DisplaySchemes;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogNoteDto : ChangeLogNoteBase
    {
        public AuditFieldsDto AuditFieldsDto { get; set; }
        public bool AllowDelete { get; set; }
        /// <summary>
        /// Reads AuditFieldsDto directly, so it must be set before this label is read.
        /// </summary>
        public string DateTimeAndName { get { return $"{AuditFieldsDto.CreatedDateTime.ToLocalTime().ToMELVATIADateTimeString()} ({AuditFieldsDto.CreatedByName})"; } }
    }
}
