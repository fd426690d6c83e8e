/*
 * Adds no members to DocumentObj and exposes it under a DTO name.
 */
using MELVATIA.Common.OwnedTypes;

namespace MELVATIA.Infrastructure.Dtos
{
    public class DocumentObjDto : DocumentObj
    {
    }
}
