using MELVATIA.Common.Enums;

namespace MELVATIA.Web.Client.Core.Code;

/// <summary>
/// Text helpers of the pages.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The Bootstrap text color class of a project status, given by name or number.
    /// </summary>
    public static string GetStatusTextColor(string status) => Enum.TryParse<ProjectStatusTypeEnum>(status, out var value) ? value switch
    {
        ProjectStatusTypeEnum.Requested => "text-secondary",
        ProjectStatusTypeEnum.Bidding or ProjectStatusTypeEnum.Issued => "text-primary",
        ProjectStatusTypeEnum.Awarded or ProjectStatusTypeEnum.Contracted => "text-success",
        ProjectStatusTypeEnum.Lost => "text-danger",
        _ => "text-dark",
    } : string.Empty;

    /// <summary>
    /// A ten-digit phone number as (555) 201-0001; any other text as it is.
    /// </summary>
    public static string FormatPhoneNumber(string phone) =>
        phone?.Count(char.IsDigit) == 10 && new string(phone.Where(char.IsDigit).ToArray()) is var d ? $"({d[..3]}) {d[3..6]}-{d[6..]}" : phone;

    /// <summary>
    /// The text cut to at most <paramref name="length"/> characters, ending in an ellipsis when cut.
    /// </summary>
    public static string TruncateWithEllipsis(this string text, int length) =>
        text == null || text.Length <= length ? text : text[..(length - 1)] + "…";
}
