/*
 * Lists recent access-request history, upserts a row from a verify-access response and purges old
 * rows. Both day counts default to 30, and emptyWithError defaults to true.
 */
using System.Collections.Generic;

using MobileFramework.Database.Controller;

using Module.Database.Controller;
using Module.Database.Entity.v1;

using Module.DTO.GateDTO;
using Microsoft.EntityFrameworkCore;

namespace Module.Database.EntityService
{
    /// <summary>
    /// Entity Service Interface
    /// </summary>
    public interface IAccessRequestHistoryService : IEntityService<AccessRequestHistory, GateDbContext>, IService<GateDbContext>
    {
        List<AccessRequestHistory> GetAccessList(int days = 30);
        void InsertOrUpdate(VerifyAccessOutputDTO data);
        void EmptyBefore(int days = 30, bool emptyWithError = true);
    }
}
