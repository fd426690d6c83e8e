namespace MELVATIA.Model.Enums;

/// <summary>
/// Notification types.
/// </summary>
public enum NotificationTypeEnum
{
}
