/*
 * Pairs a user id with the code that confirms that user's email.
 */
namespace MELVATIA.Infrastructure.Dtos
{
    public class ConfirmEmailDto
    {
        public int UserId { get; set; }
        public string Code { get; set; }
    }
}
