using MELVATIA.Infrastructure.Dtos.Enums;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the action-flag report of the type as a PDF, or for All a zip of one PDF per type.</summary>
    public Task<byte[]> ActionFlagOutputGenerate(ActionFlagType type) => Get<byte[]>($"outputs/actionflags/{type}");
}
