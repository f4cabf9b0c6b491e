/*
 * Wraps one log entity as a list row. The constructor maps the entity's level to a color and an
 * icon string, both stored through the binding helpers. A command deletes the entity through the
 * local log manager.
 */
using System;
using System.Runtime.CompilerServices;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Log;
using Xamarin.Forms;
namespace MobileFramework.Core.StandardPage.Log
{
	public class LogHistoryItem : EntityListItemViewModel<LogEntity, LogHistoryViewModel>
	{
		public Color LevelColor
		{
			get
			{
				return BindingGet<Color>("LevelColor");
			}
			set
			{
				BindingSet(value, "LevelColor");
			}
		}

		public string LevelIcon
		{
			get
			{
				return BindingGet<string>("LevelIcon");
			}
			set
			{
				BindingSet(value, "LevelIcon");
			}
		}

		/// <summary>
		/// Each read builds a new delegate and passes it to BindedCommand. The delegate deletes the
		/// entity of the item it receives, which need not be this instance.
		/// </summary>
		public Command DeleteLogCommand
		{
			get
			{
				Action<LogHistoryItem> execute = delegate (LogHistoryItem item)
				{
					DoubleClickAutoOff(() => { appEngine.LocalLogManager.Delete(item.Entity); });
				};
				return BindedCommand(execute);
			}
		}

		public LogHistoryItem(LogEntity entity, LogHistoryViewModel parentViewModel) : base(entity, parentViewModel)
		{
			// A level outside these four cases leaves LevelColor and LevelIcon unset.
			switch (entity.Level)
			{
				case LogLevel.Debug:
					LevelColor = Color.Green;
					LevelIcon = "\udb80\udce4";
					break;
				case LogLevel.Info:
					LevelColor = Color.Blue;
					LevelIcon = "\udb80\udefc";
					break;
				case LogLevel.Warn:
					LevelColor = Color.Gold;
					LevelIcon = "\udb80\udc26";
					break;
				case LogLevel.Error:
					LevelColor = Color.Red;
					LevelIcon = "\udb80\udd59";
					break;
			}
		}
	}
}
