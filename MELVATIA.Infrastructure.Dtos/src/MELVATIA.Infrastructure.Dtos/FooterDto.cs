using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// Footer Data Transfer Object.
    /// </summary>
    public class FooterDto
    {
        /// <summary>
        /// Versions
        /// </summary>
        public List<VersionDto> Versions { get; set; }
    }
}
