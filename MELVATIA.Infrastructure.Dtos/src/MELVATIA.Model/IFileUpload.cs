namespace MELVATIA.Model;

/// <summary>
/// A file that can be uploaded.
/// </summary>
public interface IFileUpload
{
}
