/*
 * Descriptors pair a module name with factories that create the module and its menu icon on
 * demand, so nothing is built until Service or Picture is invoked. ServiceDescriptorBase holds
 * these three members; each subclass sets Name to its module's NAME constant and wraps
 * construction in a lambda that captures its constructor arguments. GenericServiceDescriptor has
 * the same members with public setters. The built-in lambdas create a new module on every call.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.StandardPage;
using MobileFramework.Engine.Picture;
using System;
using System.Drawing;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Base definition to implement for each module you insert in application<br />
	/// Classe base da implementare per definire i moduli da inserire nell'applicazione.
	/// </summary>
	public abstract class ServiceDescriptorBase : IPictureServiceDescriptor
	{
		public string Name { get; protected set; }
		public Func<IAppModule> Service { get; protected set; }

		public Func<IPicture> Picture { get; set; }

		protected ServiceDescriptorBase() : base()
		{
		}
	}

	public class AppInformationServiceDescriptor : ServiceDescriptorBase
	{
		/// <summary>
		/// The caller's factory is used as given; only the name and icon are fixed here.
		/// </summary>
		public AppInformationServiceDescriptor(Func<IAppModule> service)
		{
			this.Service = service;
			Name = AppInformationModuleBase.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB80\uDEFD");
		}
	}
	public class DummyServiceDescriptor : ServiceDescriptorBase
	{
		/// <summary>
		/// Chains through the name overload to (name, null), so the DummyService it creates gets
		/// null options and its ModuleOptions is null.
		/// </summary>
		public DummyServiceDescriptor() : this(DummyService.NAME)
		{ }
		public DummyServiceDescriptor(AppModuleOptions options) : this(DummyService.NAME, options) { }
		public DummyServiceDescriptor(string name) : this(name, null) { }
		public DummyServiceDescriptor(string name, AppModuleOptions options)
		{
			Name = name;
			// The name and options are captured, and every call builds a new DummyService from
			// them.
			Service = () => new DummyService(name, options);
			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB84\uDF62");
		}
	}
	/// <summary>
	/// Lazy descriptor for module
	/// </summary>
	public class GenericServiceDescriptor : IPictureServiceDescriptor
	{
		/// <summary>
		/// Every member is publicly settable, so callers assemble the name, module factory and icon
		/// themselves.
		/// </summary>
		public Func<IAppModule> Service { get; set; }
		public string Name { get; set; }
		public Func<IPicture> Picture { get; set; }
	}

	public class LogHistoryServiceDescriptor : ServiceDescriptorBase
	{
		public LogHistoryServiceDescriptor()
		{
			Service = () => new LogHistoryService();
			Name = LogHistoryService.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB85\uDEE0");
		}
	}
	public class LogoutServiceDescriptor : ServiceDescriptorBase, ILogoutServiceDescriptor
	{
		public LogoutServiceDescriptor(string moduleHomeName) : base()
		{
			// The home module name is captured and handed to LogoutService, whose BeforeLogout
			// uses it.
			Service = () => new LogoutService(moduleHomeName);
			Name = LogoutModuleBase.NAME;
			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB80\uDF3F");
		}
	}
	public class MessageListServiceDescriptor : ServiceDescriptorBase
	{
		public MessageListServiceDescriptor()
		{
			Service = () => new MessageListService();
			Name = MessageListService.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB80\uDC9A");
		}
	}
	public class PasswordChangeServiceDescriptor : ServiceDescriptorBase, IPasswordChangeServiceDescriptor
	{
		public PasswordChangeServiceDescriptor(string landingAppModuleName, ThemeDataButton buttonDesign, Color actionIconColor) : base()
		{
			// All three arguments are captured and passed to a new PasswordChangeService on each
			// call.
			Service = () => new PasswordChangeService(landingAppModuleName, buttonDesign, actionIconColor);
			Name = PasswordChangeService.NAME;
			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB80\uDE37");
		}
	}
	public class PasswordRecoveryServiceDescriptor : ServiceDescriptorBase
	{
		/// <summary>
		/// No Picture is assigned, so Picture stays null for this descriptor.
		/// </summary>
		public PasswordRecoveryServiceDescriptor(ThemeDataButton buttonDesign)
		{
			Service = () => new PasswordRecoveryService(buttonDesign);
			Name = PasswordRecoveryService.NAME;
		}
	}
	public class PrivacyDiscliamerServiceDescriptor : ServiceDescriptorBase
	{
		/// <summary>
		/// Only the name and icon are fixed; the module comes from the caller's factory.
		/// </summary>
		public PrivacyDiscliamerServiceDescriptor(Func<IAppModule> service)
		{
			Service = service;
			Name = PrivacyDisclaimerModuleBase.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB85\uDDA8");
		}
	}
	public class SettingsServiceDescriptor : ServiceDescriptorBase
	{
		public SettingsServiceDescriptor()
		{
			Service = () => new SettingsService();
			Name = SettingsService.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB81\uDC93");
		}
	}
	public class SettingsServiceOnlyAnonymousDescriptor : ServiceDescriptorBase
	{
		public SettingsServiceOnlyAnonymousDescriptor()
		{
			// Same as the settings descriptor but creates the anonymous-only variant under its own
			// name.
			Service = () => new SettingsOnlyAnonimousService();
			Name = SettingsOnlyAnonimousService.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB82\uDCBB");
		}
	}
	public class ShareAppServiceDescriptor : ServiceDescriptorBase
	{
		/// <summary>
		/// The url delegate is handed on unevaluated to each new ShareAppService.
		/// </summary>
		public ShareAppServiceDescriptor(Func<string> url)
		{
			Service = () => new ShareAppService(url);
			Name = ShareAppService.NAME;

			Picture = () => new PictureFont(FontFamily.MaterialDesignIcons, "\uDB81\uDC97");
		}
	}
}
