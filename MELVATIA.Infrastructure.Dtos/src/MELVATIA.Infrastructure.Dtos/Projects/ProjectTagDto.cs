/*
 * Adds a name to the project tag base. Equals matches on the name together with the change log,
 * project and tag ids, while GetHashCode uses the inherited object hash.
 */
using MELVATIA.Common;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectTagDto : ProjectTagBase
    {
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var dto = obj as ProjectTagDto;
            if (dto != null)
            {
                // A null name and an empty name compare as equal here.
                if (Name.IfNullThenEmptyString() == dto.Name.IfNullThenEmptyString() &&
                    dto.ChangeLogId == ChangeLogId &&
                    dto.ProjectId == ProjectId &&
                    dto.TagId == TagId)
                    return true;

                return false;
            }

            return false;
        }

        public override int GetHashCode() => base.GetHashCode();
    }
}
