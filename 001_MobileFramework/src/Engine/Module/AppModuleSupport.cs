using MobileFramework.Log;
using System;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Utilities and common methods.
	/// </summary>
	public class AppModuleSupport
	{
		public static AppModuleSupport Instance { get; } = new AppModuleSupport();

		/// <summary>
		/// Open Page (view) with support of dynamik argument of constructor.<br />
		/// If service is provide, module will search for a constructor from service signature, if is null, only options, if also options isn null use default constructor.
		/// </summary>
		/// <param name="pageType">Type of page: use this type for constructor resolve</param>
		/// <param name="service">Implement modules foorm service interface provide service to service, if is null not execite constructor typed on service interfce</param>
		/// <param name="options">Module options, if not null constructor typed on options is resolved</param>
		/// <exception cref="Exception"></exception>
		/// <returns>Instance of page founded by constructor typed, default constructor used if not typed nor service nor options avaible</returns>
		public Page OpenPageFromType(Type pageType, IAppModule service, AppModuleOptions options)
		{
			// Lookup order is constructor with the service, then service plus options, then
			// options only, then the default constructor; the first match wins.
			try
			{
				Logger.Instance.Debug(() => "Try to open ROOT, type " + pageType.Name);
				//Service
				if (service != null)
				{
					// The match is on the exact runtime type of the service, so a page taking only
					// the interface is not found here.
					if (pageType.GetConstructor(new Type[] { service.GetType() }) != null)
					{
						Logger.Instance.Info(() => "CreateInstance of ROOT page with service costructor");
						return (Page)Activator.CreateInstance(pageType, service);
					}

				}

				//Options
				if (service != null)
				{
					if (pageType.GetConstructor(new Type[] { service.GetType(), typeof(AppModuleOptions) }) != null)
					{
						Logger.Instance.Info(() => "CreateInstance of ROOT page with service and options costructor");

						return (Page)Activator.CreateInstance(pageType, service, options);
					}
				}
				// Options may be null here and is still passed to the matched constructor.
				if (pageType.GetConstructor(new Type[] { typeof(AppModuleOptions) }) != null)
				{
					Logger.Instance.Info(() => "CreateInstance of ROOT page with options costructor");

					return (Page)Activator.CreateInstance(pageType, options);
				}
				//Default
				Logger.Instance.Info(() => "CreateInstance of ROOT page with default costructor");
				return (Page)Activator.CreateInstance(pageType);
			}
			catch (Exception e)
			{
				Logger.Instance.Error(() => e.Message, e);
				throw e;
			}
		}

		public Page OpenPageFromType(Type pageType)
		{
			try
			{
				Logger.Instance.Info(() => "CreateInstance of ROOT page with default costructor");
				return (Page)Activator.CreateInstance(pageType);
			}
			catch (Exception e)
			{
				Logger.Instance.Error(() => e.Message);
				throw e;
			}
		}
		public Page OpenPageFromType(Type pageType, params object[] args)
		{
			try
			{
				Logger.Instance.Info(() => "CreateInstance of ROOT page with custom costructor");
				return (Page)Activator.CreateInstance(pageType, args);
			}
			catch (Exception e)
			{
				Logger.Instance.Error(() => e.Message);
				throw e;
			}
		}
	}
}
