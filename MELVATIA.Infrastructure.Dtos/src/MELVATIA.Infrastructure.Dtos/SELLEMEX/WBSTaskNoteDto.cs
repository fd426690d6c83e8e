/*
 * Declares a class with no members, so its instances carry no data.
 */
using MELVATIA.Model.SELLEMEX;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSTaskNoteDto
    {
    }
}
