/*
 * Reuses ListOutputDTOBase<E> unchanged, adding only an explicit parameterless constructor.
 */
using MobileFramework.Http.Output.DTO;



namespace MobileFramework.Database.Recovery.EntityManager
{
    public class PagedResult<E> : ListOutputDTOBase<E>
    {
        public PagedResult() { }
    }
}
