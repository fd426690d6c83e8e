using MELVATIA.Model;
using System.IO;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// File Import Status Helper DTO
    /// </summary>
    /// <seealso cref="MELVATIA.Model.MELVATIAFileBase" />
    public class MELVATIAFileDto : MELVATIAFileBase, IFileUpload
    {
        /// <summary>
        /// Gets or sets the document DTO.
        /// </summary>
        public DocumentObjDto Document { get; set; }

        public int CompanyId { get; set; }
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the document record was updated.
        /// </summary>
        public bool IsUpdated { get; set; }

        // IFileUpload related Properties
        public string? FileKey { get; set; }
        /// <summary>
        /// Together with FileKey, this meets IFileUpload. The DTO only holds the stream and never
        /// disposes it, so the caller owns its lifetime.
        /// </summary>
        public Stream? FileUpload { get; set; }

        /// <summary>
        /// Gets or sets the audit fields.
        /// </summary>
        public AuditFieldsDto? AuditFieldsDto { get; set; }
    }
}
