using System.Collections.Generic;

namespace MobileFramework.Http.Input.DTO
{
    /// <summary>
    /// A list request that can be limited and sorted (PageableInputDTOBase).
    /// </summary>
    public interface IPageableInputDTO
    {
        int Take { get; set; }
        List<Sort> Sort { get; set; }
    }

    /// <summary>
    /// A list request that carries a search text.
    /// </summary>
    public interface ISearchInputDTO
    {
        string Search { get; set; }
    }
}
