using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using MobileFramework.Log;
using System;
using System.Reflection;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Setup attached to a module through SetupModuleStarter; its Initialize hook comes from
	/// ActionChain.
	/// </summary>
	public class AppModuleStarter : ActionChain
	{
		/// <summary>
		/// The localization coordinate is loaded once here from the given type; a null type is
		/// passed on unchanged to I18n.
		/// </summary>
		public AppModuleStarter(Type localLocalizationCoordinateType, Assembly resourceAssembly = null)
		{
			this.LocalLocalizationCoordinate = I18n.LoadLocalizationCoordinate(localLocalizationCoordinateType, resourceAssembly);
		}
		/// <summary>
		/// Opzioni applicate al modulo all'apertura.
		/// </summary>
		public AppModuleOptions Options { get; set; }
		/// <summary>
		/// Opzioni predefinite fissate da applicazione all'apertura del modulo.
		/// </summary>
		public DinamicRunModuleOptions RunOptions { get; set; }
		/// <summary>
		/// Localizzazione locale di riferimento se richiesto cambio configurazione.
		/// </summary>
		public ILocalizationCoordinate LocalLocalizationCoordinate { get; set; }
		/// <summary>
		/// Se abilitato, all'apertura del modulo viene definita la Localizzazione locale corrente (di questo modulo).
		/// <remark>Se si apre un modulo diverso da questo, quel modulo dovrà ripristinare lo stato di Localizzazione quando viene riaperto.</remark>
		/// </summary>
		public void ChangeLocalLocalizationCoordinate()
		{
			I18n.UpdateLocalLocalizationCoordinateOnAppearing(this.LocalLocalizationCoordinate);
			Logger.Instance.Info(() => "Changed local localization coordinate to {" + TranslateExtension.LocalLocalizationCoordinate + "}");
		}
		/// <summary>
		/// Definisce il tipo di gestione del lancio del modulo.
		/// </summary>
		public ActionChainLaunchMode ChainLaunchMode { get; set; }
	}
}
