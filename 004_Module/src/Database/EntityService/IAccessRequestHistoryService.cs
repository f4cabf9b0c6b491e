using Module.Database.Controller;
using Module.Database.Entity.v1;
using Module.DTO;
using MobileFramework.Database.Controller;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Module.Database.EntityService
{
    /// <summary>
    /// Access request history operations, each run on a GateDbContext.
    /// </summary>
    public interface IAccessRequestHistoryService : IEntityService<AccessRequestHistory, GateDbContext>
    {
        /// <summary>
        /// Lista dei viaggi
        /// </summary>
        /// <param name="days">Giorni prima per filtrare.</param>
        List<AccessRequestHistory> GetAccessList(int days = 30);

        /// <summary>
        /// Cancella i record più vecchi del numero di giorni specificati, ed eventualmente stati ancora non definiti.
        /// </summary>
        /// <param name="days">Giorni prima per cancellare.</param>
        /// <param name="emptyWithError">True per cancellare anche quelli con errori.</param>
        void EmptyBefore(
            int days = 30, 
            bool emptyWithError = true);

        /// <summary>
        /// Aggiunge o verifica la presenza di record precedente con gli stessi parametri, in questo caso ripristna lo stesso.
        /// </summary>
        /// <param name="data">Dati di risposta ricevuti dalla verifica.</param>
        void InsertOrUpdate(GateDTO.VerifyAccessOutputDTO data);
    }
}
