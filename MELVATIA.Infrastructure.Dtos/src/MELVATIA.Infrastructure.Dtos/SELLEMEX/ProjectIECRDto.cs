/*
 * Adds an override flag to the IECR base; Equals returns true for any non-null object, while the
 * hash is per instance.
 */
using System.Runtime.CompilerServices;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class ProjectIECRDto : MELVATIA.Model.SELLEMEX.ProjectIECRBase
    {
        public bool IsIECROverridden { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }
    }
}
