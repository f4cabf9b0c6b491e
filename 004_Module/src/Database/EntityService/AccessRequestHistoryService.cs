/*
 * Reads, upserts and purges access request history rows through the base class methods Where,
 * Insert, Update and DeleteBulk. GetAccessList returns the logged-in user's recent rows, newest
 * first. InsertOrUpdate stores a verification result, either as a new row or over the newest row
 * with the same user, trip number, trailer plate and warehouse code. Once a defined status
 * arrives, it drops the undefined-status duplicates. EmptyBefore deletes rows older than a day
 * limit and, optionally, undefined rows from before today.
 */
using Module.Database.Controller;
using Module.Database.Entity.v1;
using Module.DTO;
using Module.TypesConstants;
using MobileFramework.Database.Controller;
using MobileFramework.Engine;
using MobileFramework.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Module.Database.EntityService
{
    public class AccessRequestHistoryService : EntityServiceBase<AccessRequestHistory, GateDbContext>, IAccessRequestHistoryService
    {
        public AccessRequestHistoryService(GateDbContext context) : base(context)
        {

        }

        public List<AccessRequestHistory> GetAccessList(int days = 30)
        {
            // Both sides are upper-cased, so the user match ignores case. dateLimit is local
            // midnight: days = 30 on 31 March gives 1 March 00:00.
            var username = AppEngine.Instance.AuthService.LoginInfo.Username.ToUpper();
            var dateLimit = DateTime.Now.AddDays(-days).Date;

            // The second OrderByDescending re-sorts the whole sequence, so the final order is by
            // Id, highest first.
            return Where(x => x.UserName.ToUpper() == username && x.Insert >= dateLimit)
                .OrderByDescending(x => x.Insert)
                .OrderByDescending(x => x.Id)
                .ToList();
        }

        /// <summary>
        /// Text fields are trimmed before matching, so the key comparison below uses trimmed
        /// values. UserName and Status are stored as received.
        /// </summary>
        public void InsertOrUpdate(GateDTO.VerifyAccessOutputDTO data)
        {
            var newRecord = new AccessRequestHistory()
            {
                WarehouseCode = data.WarehouseCode.Trim(), 
                WarehouseDescription = data.WarehouseDescription?.Trim(), 
                TrailerPlate = data.TrailerPlate?.Trim(), 
                TruckPlate = data.TruckPlate?.Trim(),
                TripNumber = data.TripNumber?.Trim(), 
                TripDate = data.TripDate, 
                ExpectedLoadTime = data.ExpectedLoadTime, 
                Status = data.Status, 
                Message = data.Message?.Trim(),
                UserName = data.UserName                
            };

            //Cerca eventuali record già presenti con le stesse chiavi.
            var where = EntityExpressionHelper.True<AccessRequestHistory>()
                .And(x => x.UserName == newRecord.UserName)
                .And(x => x.TripNumber == newRecord.TripNumber)
                .And(x => x.TrailerPlate == newRecord.TrailerPlate)
                .And(x => x.WarehouseCode == newRecord.WarehouseCode);

            // When a match exists, only TruckPlate, TripDate, ExpectedLoadTime, Status and Message
            // are overwritten. The key columns and Insert keep their first values.
            var lastRecord = Where(where).OrderByDescending(x => x.Id).FirstOrDefault();

            if (lastRecord == null)
            {
                //se non esiste inserisci un nuovo record.
                Insert(newRecord);
            }
            else
            {
                //Esiste già, allora aggiorno.

                lastRecord.TruckPlate = newRecord.TruckPlate;
                lastRecord.TripDate = newRecord.TripDate;
                lastRecord.ExpectedLoadTime = newRecord.ExpectedLoadTime;
                lastRecord.Status = newRecord.Status;
                lastRecord.Message = newRecord.Message;

                Update(lastRecord);
            }

            // For example, suppose two earlier "---" rows match and a "060" result arrives. The
            // newest row is updated to "060", so it survives, and the older "---" row is deleted.
            if(newRecord.Status != TripState.UNDEFINED)
            {
                //Cancello gli eventuali record con stato---  prima del record appena inserito.
                where = where.And(x => x.Status == TripState.UNDEFINED);

                DeleteBulk(where);
            }
        }

        /// <summary>
        /// With days = 30 on 31 March, rows inserted before 1 March 00:00 are deleted. With
        /// emptyWithError, "---" rows from before today are deleted too, while today's are kept.
        /// </summary>
        public void EmptyBefore(int days = 30, bool emptyWithError = true)
        {
            var today = DateTime.Now.Date;
            var dateLimit = today.AddDays(-days);

            var where = EntityExpressionHelper.True<AccessRequestHistory>()
                .And(x => x.Insert < dateLimit);

            if(emptyWithError)
            {
                where = where.Or(x => x.Status == TripState.UNDEFINED && x.Insert < today);
            }

            DeleteBulk(where);            
        }

    }
}
