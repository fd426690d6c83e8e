using System;

namespace MELVATIA.Infrastructure.Dtos
{
    public class BlobInfoDto
    {
        public long Size { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Null when no modification time is known.
        /// </summary>
        public DateTimeOffset? LastModified { get; set; }
    }
}
