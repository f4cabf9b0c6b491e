/*
 * Two settings modules share SettingsPage and differ only in name and the OnlyAnonymous flag.
 * SettingsComposition builds an ordered list of setting view types, each marked with whether
 * anonymous users may see it.
 */
using MobileFramework.Core.StandardPage;
using MobileFramework.Core.StandardPage.Settings;
using System.Collections.Generic;

namespace MobileFramework.Engine.Module
{
	public class SettingsService : AppModuleBase, ISettingsService
	{
		public static readonly string NAME = "sys-settings";
		public SettingsService() : base(typeof(SettingsPage), NAME)
		{ }

		public bool OnlyAnonymous => false;
	}

	public class SettingsOnlyAnonimousService : AppModuleBase, ISettingsService
	{
		public static readonly string NAME = "sys-settings-anonymous";
		public SettingsOnlyAnonimousService() : base(typeof(SettingsPage), NAME)
		{ }

		public bool OnlyAnonymous => true;
	}


	public class SettingsComposition
	{
		/// <summary>
		/// Element of list
		/// </summary>
		public List<SettingsCompositionBean> Composition { get; private set; } = new List<SettingsCompositionBean>();

		public void SetFirst(System.Type settingViewType, bool allowAnonymous = false)
		{
			// Position 0 puts the view first; each later SetFirst pushes earlier ones back.
			Add(0, settingViewType, allowAnonymous);
		}
		public void Add(System.Type settingViewType, bool allowAnonymous = false)
		{
			// 999 appends while the list has at most 999 items; with 1000 items the view is
			// inserted at index 999, before the last one.
			Add(999, settingViewType, allowAnonymous);
		}
		public void Add(int position, System.Type settingViewType, bool allowAnonymous = false)
		{
			var bean = new SettingsCompositionBean
			{
				SettingViewType = settingViewType,
				AllowAnonymous = allowAnonymous
			};
			// Positions at or beyond the count append instead of failing; a negative position
			// reaches List.Insert, which throws ArgumentOutOfRangeException.
			if (position >= Composition.Count)
			{
				Composition.Add(bean);
			}
			else
			{
				Composition.Insert(position, bean);
			}
		}
	}

	public class SettingsCompositionBean
	{
		/// <summary>
		/// Internal setters mean entries are filled only through SettingsComposition or other code
		/// in this assembly.
		/// </summary>
		public System.Type SettingViewType { get; internal set; }
		public bool AllowAnonymous { get; internal set; }
	}

}
