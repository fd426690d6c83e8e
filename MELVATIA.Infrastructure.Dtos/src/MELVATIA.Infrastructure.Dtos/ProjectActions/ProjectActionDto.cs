/*
 * Adds an action description and a BaseUrlModuleType module value to the project action base.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Model;

namespace MELVATIA.Infrastructure.Dtos.ProjectActions
{
    public class ProjectActionDto : ProjectActionBase
    {
        public string ActionDescription { get; set; }
        public ModuleTypeEnum BaseUrlModuleType { get; set; }
    }
}
