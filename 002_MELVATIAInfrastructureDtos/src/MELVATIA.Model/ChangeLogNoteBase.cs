namespace MELVATIA.Model;

/// <summary>
/// Base entity of a note on a change log entry.
/// </summary>
public class ChangeLogNoteBase
{
}
