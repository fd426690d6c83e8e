using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a note on a change log entry.
/// </summary>
public class ChangeLogNoteBase
{
    public int ChangeLogNoteId { get; set; }

    public int ChangeLogId { get; set; }

    /// <summary>
    /// The note has no length attribute, so model validation puts no limit on its size.
    /// </summary>
    [Display(Name = "Note")]
    public string Note { get; set; }
}
