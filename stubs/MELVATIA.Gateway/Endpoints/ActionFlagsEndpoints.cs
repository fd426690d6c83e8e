// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using System.ComponentModel.DataAnnotations;
using System.IO.Compression;
using System.Reflection;
using System.Text;

using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Infrastructure.Dtos.Outputs;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ActionFlags page: a plain one-page PDF listing the stored action flags of a type, or for All a zip of one per type.
/// </summary>
public static class ActionFlagsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapActionFlagsEndpoints(this WebApplication app)
    {
        app.MapGet("outputs/actionflags/{type}", (ActionFlagType type, GatewayData data) =>
        {
            lock (data)
            {
                if (type != ActionFlagType.All) return Report(data, type);
                using var zip = new MemoryStream();
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create))
                {
                    foreach (var each in Enum.GetValues<ActionFlagType>().Where(t => t != ActionFlagType.All))
                    {
                        using var entry = archive.CreateEntry($"{Description(each)}.pdf").Open();
                        entry.Write(Report(data, each));
                    }
                }
                return zip.ToArray();
            }
        });
    }

    private static string Description(ActionFlagType type) => typeof(ActionFlagType).GetField(type.ToString()).GetCustomAttribute<DisplayAttribute>().GetDescription();

    private static byte[] Report(GatewayData data, ActionFlagType type)
    {
        var items = data.ActionFlags.Where(f => f.Type == type).SelectMany(f => f.LineItems).ToList();
        var lines = new List<string> { $"MELVATIA Action Flags: {type.GetDisplayName()}", $"{items.Count} flag(s)", "" };
        lines.AddRange(items.Count == 0 ? ["There are no action flags of this type."] : items.SelectMany(Lines));
        return Pdf(lines);
    }

    /// <summary>
    /// A flag's project, then its other labelled values.
    /// </summary>
    private static IEnumerable<string> Lines(ActionFlagLineItemDto item)
    {
        var fields = typeof(ActionFlagLineItemDto).GetProperties()
            .Select(p => (Label: p.GetCustomAttribute<DisplayAttribute>()?.GetName(), Value: p.GetValue(item) as string))
            .Where(f => f.Label is not (null or "Name" or "Project Number") && !string.IsNullOrEmpty(f.Value));
        return [$"{item.ProjectNumber} {item.Name}".Trim(), "    " + string.Join("; ", fields.Select(f => $"{f.Label}: {f.Value}"))];
    }

    /// <summary>
    /// A one-page landscape US Letter PDF showing the lines in Helvetica.
    /// </summary>
    private static byte[] Pdf(IEnumerable<string> lines)
    {
        var text = new StringBuilder("BT /F1 9 Tf 12 TL 40 570 Td\n");
        foreach (var line in lines)
        {
            var ascii = new string(line.Select(c => c is >= ' ' and <= '~' ? c : '?').ToArray());
            text.Append('(').Append(ascii.Replace(@"\", @"\\").Replace("(", @"\(").Replace(")", @"\)")).Append(") Tj T*\n");
        }
        text.Append("ET");
        string[] objects =
        [
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 792 612] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }
}
