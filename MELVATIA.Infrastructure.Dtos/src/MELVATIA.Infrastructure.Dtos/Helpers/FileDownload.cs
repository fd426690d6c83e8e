/*
 * Holds a download as a stream, bytes or a path, with its file name and MIME type.
 */
using System.IO;

namespace MELVATIA.Infrastructure.Dtos.Helpers
{
	public class FileDownload 
	{
		public Stream FileStream { get; set; }
		public byte[] FileBytes { get; set; }
		public string DownloadFilename { get; set; }
		public string FilePath { get; set; }
		public string MimeType { get; set; }
	}
}
