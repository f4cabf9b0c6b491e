/*
 * Records app analytics events in a local database table, uploads them in batches to a configured
 * web endpoint, and separately posts a device, display and user description. RegisterActivity
 * builds an entity for each event on a background action and inserts it together with any events
 * held in an in-memory buffer. Once the stored row count reaches the configured buffer size, it
 * triggers SendBufferDataAsync. SendBufferDataAsync loads the stored rows, drops the ones that
 * failed too often or cannot be converted, posts the rest, then deletes or marks them depending on
 * the response. Two flags guarded by one lock keep registering and sending from overlapping, and
 * the register, send and trace methods return at once when analytics is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFramework.App.Version;
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database;
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Engine.Analytics.DTO;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Http;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Localization;
using MobileFramework.Log;
using MobileFramework.Utility;
using Newtonsoft.Json;
using static MobileFramework.Engine.Analytics.DTO.AnalyticsDTO;

namespace MobileFramework.Engine.Analytics
{
	public class AnalyticsManager : IAnalyticsManager
	{
		readonly AppEngine appEngine;
		/// <summary>
		/// Set once the device and user trace post succeeds; until then, actions given to
		/// CheckAndSyncAfterTraceUserInformation are held instead of run.
		/// </summary>
		bool traceUserInformationFirstExecutionOk = false;
		/// <summary>
		/// Holds the deferred action waiting for a successful trace; a later non-null action
		/// replaces it.
		/// </summary>
		Action pushNotificationUpdateRegistration = null;
		readonly ILogger logger;
		/// <summary>
		/// Guards SendInProgress, RegisterInProgress and the in-memory buffer, so each check and
		/// its flag change happen as one step.
		/// </summary>
		readonly object synclock = new object();

		internal AnalyticsManager(AppEngine appEngine)
		{
			this.appEngine = appEngine;
			this.logger = Logger.Instance;
			logger.Debug(() => "AnalyticsManager costructor");

			// Starts BufferCount from the number of rows already stored in the analytics table.
			BufferCount = AppController.NewContext<AnalyticsEntityService, int>(service => BufferCount = service.Count());
		}

		IAppContextController AppController => appEngine?.DatabaseContextCollection.AppController;

		/// <summary>
		/// Count of stored database rows as last read, not of the in-memory buffer; compared with
		/// the configured buffer size after each insert.
		/// </summary>
		public int BufferCount { get; private set; }
		public bool SendInProgress { get; private set; } = false;

		#region Send statistics Http
		/// <summary>
		/// Uploads stored events on a background action, optionally after the given delay. A call
		/// made while a send or a registration is running is dropped, not queued, so it relies on a
		/// later trigger.
		/// </summary>
		public void SendBufferDataAsync(TimeSpan? delay = null)
		{
			if (!Config.ConfigData.Analytics.Enabled)
				return;

			lock (synclock)
			{
				if (SendInProgress)
				{
					logger.Warn(() => "SendBufferDataAsync in progress: jump!");
					return;
				}

				if (RegisterInProgress)
				{
					logger.Warn(() => "RegisterActivity in progress: jump send!");
					return;
				}

				// Claimed inside the same lock as the checks, so two concurrent calls cannot both
				// start a send.
				SendInProgress = true;
			}

			// Without a database controller there is nothing to read, so the flag is released to
			// keep later calls from being blocked.
			if (AppController == null)
			{
				lock (synclock)
				{
					SendInProgress = false;
				}
				return;
			}

			AppEngine.AsyncAction(() =>
			{
				try
				{
					logger.Info(() => "SendBufferDataAsync start now!");
					// Passes the current UTC time as the cutoff for the rows to load; BufferCount
					// then reflects only what was loaded.
					List<AnalyticsEntity> list = AppController.NewContext<AnalyticsEntityService, List<AnalyticsEntity>>(service => service.GetBufferDataBeforeTimestampAsync(DateTimeUTC.Now));
					BufferCount = list.Count();

					var toDelete = new List<AnalyticsEntity>();

					var data = new TraceStatisticInputDTO();
					foreach (var entry in list)
					{
						// A row whose ErrorCount is above 10 is deleted instead of sent: a row at
						// 10 is still posted, and a row at 11 is dropped. The count grows by one
						// on each failed post in the response handler below.
						if (entry.ErrorCount > 10) 
						{
							logger.Error(() => "Too many error: delete stats with id " + entry.Id);
							toDelete.Add(entry);
							continue;
						}	

						try
						{
							// Id stays local so the response handler can delete or mark exactly
							// these rows. A Data string that is not valid JSON for a string
							// dictionary throws here and sends the row to the delete list.
							data.Statistic.Add(new AnalyticsDTO.StatisticData
							{
								Id = entry.Id,
								Type = entry.EventType,
								SubTypeCode = entry.SubCodeType,
								Metadata = entry.Data != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(entry.Data) : null,
								EventUUId = entry.EventUUId,
								DateTime = DateTimeUTC.ToStringISO8601(entry.Insert),
								Username = entry.Username,
								AppVersionNumber = entry.AppVersionNumber,
								AppVersion = entry.AppVersion,
								OSVersion = entry.OSVersion,
							});
						}
						catch (System.Exception e)
						{
							logger.Error(() => "Error build statistics http body: " + e.Message);
							toDelete.Add(entry);
						}
					}

					if (toDelete.Any())
					{
						logger.Info(() => "Deleting in error statistic data: " + toDelete.Count + " records");
						// Bad rows are removed before the post and committed in a single
						// SaveChanges call.
						AppController.NewContext<AnalyticsEntityService>(service =>
						{
							toDelete.ForEach(x => service.Delete(x, _ => { }, false));
							service.SaveChanges(true, true);
						});
					}

					// Nothing left to send, either because the table was empty or because every
					// row was dropped, so the flag is released and the method stops.
					if (data.Statistic.Count <= 0)
					{
						lock (synclock)
						{
							SendInProgress = false;
						}
						return;
					}

					// With no statistics endpoint configured, the whole table is truncated,
					// including rows not loaded in this pass, so nothing is kept for a later
					// upload.
					if (string.IsNullOrWhiteSpace(Config.ConfigData.Server.WebApi.System.TraceStatistics))
					{
						logger.Info(() => "Deleting all statistics data: " + data.Statistic.Count + " records");
						AppController.NewContext<AnalyticsEntityService>(service =>
						{
							service.Truncate();
						});
						lock (synclock)
						{
							SendInProgress = false;
						}
						return;
					}

					// SendInProgress stays true until this callback runs, so no second send starts
					// while the post is pending.
					appEngine.HttpRequest<EmptyOutputDTO>(Config.ConfigData.Server.WebApi.System.TraceStatistics)
						.DoPostAsync(data,
						result =>
						{
							if (result.IsValid)
							{
								logger.Info(() => "Statistic data trace success!");
								logger.Info(() => "Deleting trasmitted statistics data: " + data.Statistic.Count + " records");
								AppController.NewContext<AnalyticsEntityService>(service =>
								{
									foreach (var item in data.Statistic)
									{
										// Only the posted rows are deleted, by their local Id;
										// rows inserted during the post remain for the next send.
										service.DeleteByKey(item.Id, false);
									}
									service.SaveChanges(true, true);
								});
							}
							else
							{
								AppController.NewContext<AnalyticsEntityService>(service =>
								{
									foreach (var item in data.Statistic)
									{
										// A failed post keeps the rows and raises each ErrorCount
										// by one, so they are retried on later sends until the
										// limit above drops them.
										service.IncrementErrorCount(item.Id, false);
									}
									service.SaveChanges(true, true);
								});
							}

							logger.Info(() => "SendBufferDataAsync completed");

							lock (synclock)
							{
								SendInProgress = false;
							}
						});
				}
				catch (System.Exception e)
				{
					// An exception raised before the post callback is logged, and the flag is
					// released so future sends are not locked out.
					Logger.Instance?.Action(log =>
					{
						logger.Error(() => "Error send buffer statistic data", e);
						logger.TrackAzureError(() => "Error send buffer statistic data", e);
					});

					lock (synclock)
					{
						SendInProgress = false;
					}
				}
			}, delay);
		}
		#endregion

		#region Save statistics on database
		/// <summary>
		/// Set while RegisterActivity writes to the database; both SendBufferDataAsync and further
		/// registrations treat it as busy.
		/// </summary>
		public bool RegisterInProgress { get; set; } = false;

		public void RegisterActivity(AnalyticsTraceTypes type, string code = null, IDictionary<string, string> data = null)
		{
			RegisterActivity(type, false, code, data);
		}

		/// <summary>
		/// Events held only in memory while the database is busy or when the caller asks not to
		/// consolidate; they are written with the next event that reaches the insert step.
		/// </summary>
		List<AnalyticsEntity> buffer = new List<AnalyticsEntity>();

		/// <summary>
		/// With notConsolidate true, the event only goes to the buffer. It reaches the database
		/// with the next call that has notConsolidate false and finds nothing in progress.
		/// </summary>
		public void RegisterActivity(AnalyticsTraceTypes type, bool notConsolidate, string code = null, IDictionary<string, string> data = null)
		{
			if (!Config.ConfigData.Analytics.Enabled)
				return;

			if (appEngine?.DatabaseContextCollection?.AppController == null)
				return;

			AppEngine.AsyncAction(() =>
			{
				var activities = new List<AnalyticsEntity>();
				lock (synclock)
				{
					// The entity is built on the background action, so username and versions are
					// read then, not at call time; a null or empty data dictionary is stored as
					// null instead of as a JSON object.
					var item = new AnalyticsEntity()
					{
						EventType = (int)type,
						SubCodeType = code,
						EventUUId = Guid.NewGuid().ToString(),
						Data = (data != null && data.Any()) ? JsonConvert.SerializeObject(data) : null,
						Username = appEngine.AuthService.IsAuthenticated ? appEngine.AuthService.LoginInfo.LastUsername : null,
						AppVersion = appEngine.VersionManager.AppVersion,
						AppVersionNumber = appEngine.VersionManager.AppVersionNumber,
						OSVersion = DeviceService.Instance.OSVersion.ToString(),
					};

					// Example: if a send is running, this event joins the buffer; the next
					// registration after the send ends inserts the buffered events plus its own in
					// one list.
					if (RegisterInProgress || SendInProgress || notConsolidate)
					{
						buffer.Add(item);
						Logger.Instance?.Action(log => logger.Warn(() => "Activity save on temporay buffer, consolidate later"));
						Logger.Instance?.Action(log => logger.Debug(() => $"Action on database in progress: {nameof(RegisterInProgress)} = {RegisterInProgress}, {nameof(SendInProgress)} = {SendInProgress}, NotConsolidate = {notConsolidate}"));
						return;
					}

					// The flag is claimed under the lock together with copying the buffer, so a
					// concurrent send or registration sees the database as busy.
					RegisterInProgress = true;

					activities.AddRange(buffer);
					activities.Add(item);
				}

				try
				{
					AppController.NewContext<AnalyticsEntityService>(service =>
					{
						service.InsertList(activities, true);
						// The inserted events leave the buffer only after InsertList returns; if the insert
						// throws, the buffered events are kept and retried with the next event.
						lock (synclock)
						{
							buffer.RemoveAll(activities.Contains);
						}
						// Full table row count after the insert, used just below to decide whether
						// to upload.
						BufferCount = service.Count();
					});
				}
				catch (System.Exception e)
				{
					Logger.Instance?.Action(log =>
					{
						logger.Error(() => "Error in AnalyticsManager.RegisterAsync(...)", e, true);
						logger.TrackAzureError(() => "Error in AnalyticsManager.RegisterAsync(...)", e);
					});
				}

				// Released whether the insert succeeded or threw, so later events are not all
				// diverted to the buffer.
				lock (synclock)
				{
					RegisterInProgress = false;
				}

				// Example: with a configured Buffer of 50, the insert that brings the table to 50
				// rows starts an upload, while at 49 rows nothing is sent.
				if (BufferCount >= Config.ConfigData.Analytics.Buffer)
				{
					logger.Info(() => "Analytics data: sendBufferDataAsync because buffer is full (" + BufferCount + ">=" + Config.ConfigData.Analytics.Buffer + ")");
					appEngine.AnalyticsManager.SendBufferDataAsync();
				}

			});
		}
		#endregion

		#region TraceDeviceAndUserInformationAsync
		/// <summary>
		/// Posts device, display and, when logged in, user details. A successful response marks the
		/// trace done and runs any deferred action.
		/// </summary>
		public void TraceDeviceAndUserInformationAsync()
		{
			if (!Config.ConfigData.Analytics.Enabled)
				return;

			logger.Info(() => "Trace user information (Async)");
			var appDevice = appEngine.AppDeviceInfo;
			var appVersionMgr = appEngine.VersionManager;
			var deviceService = DeviceService.Instance;
			var display = deviceService.Display;
			var dinfo = deviceService.MainDisplay;

			// DPI values of zero or less are sent as null.
			var input = new TraceUserInformationInputDTO()
			{
				Device = new DeviceData()
				{
					DeviceUUID = appDevice.DeviceUUId,
					Registration = appDevice.Registration,
					Technology = deviceService.PlatformId,
					RuntimePlatform = deviceService.Platform.ToString(),
					Idiom = deviceService.IdiomId,
					Scenario = (int)Config.Platform.Scenario,
					Manufacturer = deviceService.Manufacturer,
					DeviceName = deviceService.Name,
					DeviceModel = deviceService.Model,
					OSVersion = deviceService.OSVersion.ToString(),
					Simulator = deviceService.Simulator,
					AppVersion = appVersionMgr.AppVersion,
					AppVersionNumber = appVersionMgr.AppVersionNumber
				},
				Display = new DisplayData()
				{
					Width = Convert.ToInt32(dinfo.Width),
					Height = Convert.ToInt32(dinfo.Height),
					Xdpi = display.Xdpi > 0 ? display.Xdpi : null,
					Ydpi = display.Ydpi > 0 ? display.Ydpi : null,
					Scale = dinfo.Density
				}
			};
			// The user block is attached only when logged in; otherwise User stays null.
			if (appEngine.IsLogged)
			{
				input.User = new UserData()
				{
					Username = appEngine.AuthService.LoginInfo.Username,
					LastLogin = appEngine.AuthService.LoginInfo.LastLogin.ToStringResDataFramework(),
				};
			}

			// Only a valid response is handled; on failure the done flag stays false and any
			// deferred action keeps waiting for the next trace call.
			appEngine.HttpRequest<EmptyOutputDTO>(Config.ConfigData.Server.WebApi.System.TraceDeviceAndUserInformation).DoPostAsync(input, new Action<IHttpEngineResponse<EmptyOutputDTO>>((result) =>
			{
				if (result.IsValid)
				{
					traceUserInformationFirstExecutionOk = true;
					logger.Info(() => "User information trace success!");
					CheckAndSyncAfterTraceUserInformation(pushNotificationUpdateRegistration);
				}
			}));
		}
		#endregion

		#region ISyncStatusValidator
		/// <summary>
		/// Runs the action at once and clears the held one if the trace already succeeded;
		/// otherwise stores a non-null action, replacing any earlier one. The trace callback calls
		/// this with the held action, which runs it and clears the slot.
		/// </summary>
		public void CheckAndSyncAfterTraceUserInformation(Action action)
		{
			if (traceUserInformationFirstExecutionOk)
			{
				pushNotificationUpdateRegistration = null;

				if (action != null)
					action();
			}
			else if (action != null)
			{
				pushNotificationUpdateRegistration = action;
			}
		}
		#endregion
	}
}
