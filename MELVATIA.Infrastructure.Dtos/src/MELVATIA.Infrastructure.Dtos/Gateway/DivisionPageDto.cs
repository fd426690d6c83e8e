/*
 * Carries one division together with int-valued options of subsidiaries to choose from.
 */
using MELVATIA.Infrastructure.Dtos.Helpers;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class DivisionPageDto
{

    public DivisionDto DivisionDto { get; set; }
    public List<SelectOptionDto<int>> Subsidiaries { get; set; }

}
