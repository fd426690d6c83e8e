/*
 * A generic select-list option with a typed value, display text, extra labels, sort order, and
 * selected and disabled flags.
 */
namespace MELVATIA.Infrastructure.Dtos.Helpers
{
    public class SelectOptionDto<T>
    {
        public T Value { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public bool isSelected { get; set; }
        public int? SortOrder { get; set; }
        public bool IsDisabled { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SelectOptionDto<T>;
            if (other == null)
                return false;
            // Options match when both the selected flag and the value agree. Text, type,
            // description, sort order and the disabled flag are ignored. A null or non-option
            // argument makes the as cast yield null, so the result is false.
            return (isSelected == other.isSelected && Value.Equals(other.Value));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
