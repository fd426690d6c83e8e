namespace MELVATIA.Infrastructure.Dtos.ZENVIVIO;

/// <summary>
/// Lists of the ZENVIVIO project pages.
/// </summary>
public class ZENVIVIOProjectListsDto
{
}
