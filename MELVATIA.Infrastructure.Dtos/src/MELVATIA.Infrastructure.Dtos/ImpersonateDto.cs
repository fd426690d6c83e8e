/*
 * Holds an optional user id and an optional company id.
 */
namespace MELVATIA.Infrastructure.Dtos
{
    public class ImpersonateDto
    {
        public int? UserId { get; set; }
        public int? CompanyId { get; set; }
    }
}
