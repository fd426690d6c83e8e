/*
 * Holds a cost code's ASTM2 codes as wrapped enum values. Two instances are equal when their code
 * values match in the same order, and a null list counts as empty.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Model.SerializedObjects;

/// <summary>
/// Serialized data of a cost code.
/// </summary>
public class CostCodeLookupData
{
    public List<Wrapper<ASTM2CodeEnum>> ASTM2Codes { get; set; }

    public override bool Equals(object obj) => obj is CostCodeLookupData other && (ASTM2Codes ?? []).Select(w => w.Value).SequenceEqual((other.ASTM2Codes ?? []).Select(w => w.Value));

    /// <summary>
    /// Only the count is hashed, so equal instances always hash alike, and a null list hashes to 0.
    /// </summary>
    public override int GetHashCode() => ASTM2Codes?.Count ?? 0;
}
