/*
 * Module base for grid-menu root pages that holds autorun settings, either an action or a service
 * name, plus a counter and a fixed 500 ms delay. Subclasses supply GridLayoutOptions for each menu
 * level and element count. If a localization coordinate is passed, building the module switches
 * the current local localization at once.
 */
using MobileFramework.Core.StandardPage.GridLayoutMenu;
using MobileFramework.Localization;
using System;

namespace MobileFramework.Engine.Module
{
	public abstract class GridLayoutMenuModuleBase : AppModuleBase, IGridLayoutConfigurator
	{
		public string AutorunServiceName { get; protected set; }
		public Action AutorunAction { get; protected set; }
		/// <summary>
		/// Both autorun constructors default this to true; the first constructor leaves it false.
		/// </summary>
		public bool AutorunLaunchOnlyOne { get; protected set; }
		public int AutorunCounter { get; set; } = 0;
		public TimeSpan AutorunDelay => TimeSpan.FromMilliseconds(500);

		public abstract GridLayoutOptions Configurator(int level, int elements);

		public GridLayoutMenuModuleBase(Type rootType, string name, LocalizationCoordinate localization = null) : base(rootType, name)
		{
			if (localization != null)
			{
				I18n.UpdateLocalLocalizationCoordinateOnAppearing(localization);
				MobileFramework.Log.Logger.Instance.Info(() => "Changed local localization coordinate to {" + TranslateExtension.LocalLocalizationCoordinate + "}");
			}
		}
		/// <summary>
		/// The autorun overloads differ only in the type of the third argument, so a bare null
		/// there needs a cast to pick one.
		/// </summary>
		public GridLayoutMenuModuleBase(Type rootType, string name, Action autorunAction = null, bool autorunServiceLaunchOnlyOne = true, LocalizationCoordinate localization = null)
			: this(rootType, name, localization)
		{
			this.AutorunAction = autorunAction;
			this.AutorunLaunchOnlyOne = autorunServiceLaunchOnlyOne;
		}
		public GridLayoutMenuModuleBase(Type rootType, string name, string autorunServiceName = null, bool autorunServiceLaunchOnlyOne = true, LocalizationCoordinate localization = null)
			: this(rootType, name, localization)
		{
			this.AutorunServiceName = autorunServiceName;
			this.AutorunLaunchOnlyOne = autorunServiceLaunchOnlyOne;
		}
	}
}
