/*
 * Holds a project's change logs, proposal list and status. The nested validator checks every
 * change log with the change log rules. Equals looks only at the change logs and reports whether
 * any line is new, removed or edited.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using FluentValidation;
using System.Collections.Generic;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
	public class ProjectChangeLogsDto
	{
		public List<ChangeLogDto> ChangeLogs { get; set; }
		public ProposalListDto ProposalListDto { get; set; }
		public ProjectStatusTypeEnum ProjectStatus { get; set; }

        public class ProjectChangeLogsDtoValidator : AbstractValidator<ProjectChangeLogsDto>
        {
            public ProjectChangeLogsDtoValidator()
            {
                RuleForEach(r => r.ChangeLogs)
                    .SetValidator(new ChangeLogDtoValidator());
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is not ProjectChangeLogsDto model)
                return false;

            // Returns false as soon as one non-blank line has id 0, is marked removed, or differs
            // from the line in model with the same id. A line that is both new and removed is
            // skipped. Only this side's lines are scanned.
            return !this.ChangeLogs.Any(
	                x => (x.ChangeLogId == 0 || x.Removed
	                      || !x.Equals(model.ChangeLogs.FirstOrDefault(o => o.ChangeLogId == x.ChangeLogId)))
	                     && !x.IsBlankLine
	                     && !(x.Removed && x.ChangeLogId == 0));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
