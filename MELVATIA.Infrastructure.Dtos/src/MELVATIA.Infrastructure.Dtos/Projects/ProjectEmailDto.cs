using MELVATIA.Model.Enums;

namespace MELVATIA.Infrastructure.Dtos.Projects;

/// <summary>
/// Project Email Dto
/// </summary>
public class ProjectEmailDto
{
    /// <summary>
    /// Project Id
    /// </summary>
    public int ProjectId { get; set; }

    /// <summary>
    /// ToEmails
    /// </summary>
    public List<string> ToEmails { get; set; }

    /// <summary>
    /// Email Message
    /// </summary>
    public string EmailMessage { get; set; }

    /// <summary>
    /// Send Together
    /// </summary>
    public bool SendTogether { get; set; }

    /// <summary>
    /// Notification Type Id
    /// </summary>
    public NotificationTypeEnum NotificationTypeId { get; set; }
}
