namespace MELVATIA.Model;

/// <summary>
/// Base entity of a stored file.
/// </summary>
public class MELVATIAFileBase
{
}
