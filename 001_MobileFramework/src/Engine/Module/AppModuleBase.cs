/*
 * Gives each module a root page that it builds from a page type chosen at construction and keeps
 * in RootPage until DisposeRootPage clears it. OpenRootPage works through a fixed order: drop the
 * previous page unless UseCache is set, run OnBeforeOpenRootPage, stop with null if the module's
 * ILockRootPageOpen lock is set or the type is NoShowPage, and otherwise build the page through
 * AppModuleSupport from this module and ModuleOptions. A missing page or any exception is replaced
 * by a Dummy page carrying a message. Then OnAfterRootPageOpened runs, and an IServiceRootPage
 * gets OnOpenAsync started on a task.
 */
using MobileFramework.Configuration.Module;
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Base implementation for each module in application.
	/// ГЛАВНЫЙ КЛАСС - ОСНОВА ЛЮБОГО ВЕРХНЕУРОВНЕВОГО МОДУЛЯ
	/// </summary>
	public abstract class AppModuleBase : IAppModule
	{
		protected readonly AppEngine appEngine;
		private readonly ILogger logger = Logger.Instance;

		public bool ForceNavigationIfMainPage { get; set; } = true;

		/// <summary>
		/// Type of root page.<br />
		/// Tipo della pagina iniziale.
		/// </summary>
		public readonly Type RootType;
		private AppModuleConfig moduleConfig;

		/// <summary>
		/// Every public constructor chains here, so appEngine is always the AppEngine singleton.
		/// </summary>
		private AppModuleBase()
		{
			this.appEngine = AppEngine.Instance;
		}

		public AppModuleBase(Type rootType, string name, AppModuleOptions options) : this()
		{
			RootType = rootType;
			Name = name;
			ModuleOptions = options;
		}

		/// <summary>
		/// This overload supplies fresh options, so ModuleOptions is not null and subclasses can
		/// add map values in their own constructors.
		/// </summary>
		public AppModuleBase(Type rootType, string name) : this(rootType, name, new AppModuleOptions())
		{
		}

		protected Action<AppModuleOptions> OnBeforeOpenRootPage { get; set; }
		protected Action<AppModuleOptions, Page> OnAfterRootPageOpened { get; set; }
		/// <summary>
		/// When true, an existing page is kept and the build block is skipped, which also skips
		/// OnBeforeOpenRootPage; the after-open hook and OnOpenAsync still run on every call.
		/// </summary>
		protected bool UseCache { get; set; } = false;

		public bool IsRootPageCreated => RootPage != null;

		public string Name { get; private set; }

		private Page RootPage { get; set; }
		public IPicture Picture { get; set; }

		/// <summary>
		/// Get model configuration
		/// </summary>
		/// <param name="dafaultNamespace"></param>
		/// <returns></returns>
		public AppModuleConfig GetModuleConfig(string dafaultNamespace)
		{
			// Built on the first call with that call's namespace; later calls return the cached
			// config whatever namespace they pass.
			if (this.moduleConfig == null)
			{
				this.moduleConfig = AppModuleConfig.GetInstance(GetType().GetTypeInfo().Assembly, dafaultNamespace, this.Name);
			}
			return this.moduleConfig;
		}

		public AppModuleOptions ModuleOptions { get; set; }

		/// <summary>
		/// Write-only from outside; it is read back through ModuleStarter.
		/// </summary>
		public AppModuleStarter SetupModuleStarter { private get; set; }

		public AppModuleStarter ModuleStarter => SetupModuleStarter;

		/// <summary>
		/// Create and open ROOT PAGE of module.
		/// </summary>
		/// <returns>Page.</returns>
		public Page OpenRootPage()
		{
			try
			{
				if (UseCache)
				{
					logger.Warn(() => "This ROOT page use cache, previous not disposed");
				}
				else
				{
					DisposeRootPage();
				}
				if (!IsRootPageCreated)
				{
					if(OnBeforeOpenRootPage != null)
					{
						logger.Info(() => "Found Action() OnBeforeOpenRootPage of ROOT page: invoke");
						OnBeforeOpenRootPage(ModuleOptions);
					}
					// The lock is checked after OnBeforeOpenRootPage, so that hook runs even when
					// no page is then opened.
					if (this is ILockRootPageOpen lro && lro != null && lro.LockRootPageOpen)
					{
						logger.Info(() => "Open external module, stop action");
						// Returning here also skips the back-button title, OnAfterRootPageOpened
						// and OnOpenAsync.
						return null;
					}
					else if (RootType != null)
					{
						if(RootType == typeof(NoShowPage))
						{
							logger.Info(() => "Open module with NoShowPage, stop action");
							return null;
						}
						RootPage = AppModuleSupport.Instance.OpenPageFromType(RootType, this, ModuleOptions);
					}

				}
				// Reached with a null page when RootType is null, so callers get a Dummy page
				// rather than null.
				if (RootPage == null)
				{
					RootPage = new Dummy("Root page not defined in AppModule '" + GetType().Name.ToString() + "'");
				}
			}
			catch (Exception e)
			{
				// The error goes to the log and to both error trackers, tagged with the module's
				// type name, and a Dummy page shows the exception message.
				var name = GetType().Name.ToString();
				var properties = new Dictionary<string, string> { { "module", name } };
				logger.Action(log =>
				{
					log.Error(() => "Error loding AppModule '" + name + "' root page", e);
					log.TrackAzureError(() => "Error loding AppModule", e, properties);
					log.TrackAnalyticsError(() => "Error loding AppModule", e, properties);
				});
				RootPage = new Dummy("Error loading AppModule " + name + (e != null ? ":\n " + e.Message : ""));
			}



			// An empty back-button title is set for every page returned here, Dummy pages
			// included.
			NavigationPage.SetBackButtonTitle(RootPage, "");
			logger.Info(() => "Navigate using page '" + RootPage.ToString() + "' as ROOT page");

			if (OnAfterRootPageOpened != null)
			{
				logger.Info(() => "Found Action() OnAfterRootPageOpened of ROOT page: invoke");
				OnAfterRootPageOpened(ModuleOptions, RootPage);
			}

			var page = RootPage;
			if (page is IServiceRootPage rootServicePage && rootServicePage != null)
			{
				logger.Info(() => "Execute OnOpenAsync method of ROOT page");
				// The task is started but not awaited, so OpenRootPage returns the page before
				// OnOpenAsync finishes.
				Task task = new Task(() =>
				{
					rootServicePage.OnOpenAsync(ModuleOptions, this);
				});
				task.Start();
			}
			return RootPage;
		}

		/// <summary>
		/// Only the reference is dropped; the next OpenRootPage builds a new page.
		/// </summary>
		public void DisposeRootPage()
		{
			if (IsRootPageCreated)
			{
				logger.Info(() => "Dispose ROOT page '" + RootPage.ToString() + "'");
				RootPage = null;
			}
		}
	}
}
