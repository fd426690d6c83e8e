using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a change order.
/// </summary>
public class ChangeOrderBase
{
    public int ChangeOrderId { get; set; }

    public int ProjectId { get; set; }

    /// <summary>
    /// Shown to users as "Change Order ID", though it holds the external number as text, not
    /// ChangeOrderId.
    /// </summary>
    [Display(Name = "Change Order ID")]
    public string ExternalChangeOrderNumber { get; set; }
}
