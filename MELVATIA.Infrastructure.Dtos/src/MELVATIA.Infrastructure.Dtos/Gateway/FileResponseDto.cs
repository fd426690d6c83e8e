/*
 * Holds a file's name and content type, with a stream for its content.
 */
using System.IO;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	public class FileResponseDto
	{
		public string FileName { get; set; }
		public string ContentType { get; set; }
		public Stream Stream { get; set; }
	}
}
