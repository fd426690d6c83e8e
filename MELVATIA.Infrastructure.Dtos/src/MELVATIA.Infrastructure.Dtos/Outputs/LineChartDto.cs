/*
 * Describes one chart series with axis indexes and titles, display flags, a tooltip built from a
 * label-to-value map, and a list of data points of type T.
 */
using System.Collections.Generic;
using MELVATIA.Common.Enums;
using MELVATIA.Common.OwnedTypes;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.Outputs
{
    public class LineChartDto<T>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int XAxisIndex { get; set; }
        public int XAxisTitle { get; set; }
        public int YAxisIndex { get; set; }
        public int YAxisTitle { get; set; }
        public ChartSettings ChartSettings { get; set; }
        public ChartTypeEnum ChartType { get; set; }
        public string TooltipLabel { get; set; }
        public bool HideOnLoad { get; set; }
        public bool IsDotted { get; set; }
        public Dictionary<string, decimal?> TooltipToValueDict { get; set; }
        /// <summary>
        /// Puts each pair on its own line as "key : value", and a null value prints nothing after
        /// the colon. A null map gives null, while an empty map gives an empty string.
        /// </summary>
        public string TooltipStr => TooltipToValueDict == null ? null : string.Join("\n", TooltipToValueDict.Select(x => $"{x.Key} : {x.Value}"));
        public List<LineChartDataDto<T>> Data { get; set; }
    }
}
