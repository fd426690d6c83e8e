using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the labor codes list page.</summary>
    public Task<CostCodesPageDto> GetLaborCodesPage() => Get<CostCodesPageDto>("laborcodes/page");

    /// <summary>Gets the labor code page: the labor code (a new one when no id is given) and the cost codes it can map to.</summary>
    public Task<CostCodePageDto> GetLaborCodePage(int? costCodeLookupId) => Get<CostCodePageDto>($"laborcode/page/{costCodeLookupId ?? 0}");

    /// <summary>Gets the cost codes list page.</summary>
    public Task<CostCodesPageDto> GetCostCodesPage() => Get<CostCodesPageDto>("costcodes/page");

    /// <summary>Gets the cost code page: the cost code (a new one when no id is given) and the cost codes it can map to.</summary>
    public Task<CostCodePageDto> GetCostCodePage(int? costCodeLookupId) => Get<CostCodePageDto>($"costcode/page/{costCodeLookupId ?? 0}");

    /// <summary>Saves the cost or labor code and answers the saved one.</summary>
    public Task<CostCodeLookupDto> SaveCostCode(CostCodeLookupDto dto) => Post<CostCodeLookupDto>("costcode", dto);

    /// <summary>Saves the sort order of the codes and answers all the codes of their kind.</summary>
    public Task<List<CostCodeLookupDto>> SaveCostCodeSortOrder(List<CostCodeLookupDto> list) => Post<List<CostCodeLookupDto>>("costcodes/sortorder", list);
}
