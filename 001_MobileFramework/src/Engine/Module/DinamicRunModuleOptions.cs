using System;

namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Predefined options applicable to a module.<br />
	/// Tipo di opzioni predefinite da applicare ad un modulo.<br />
	/// </summary>
	public class DinamicRunModuleOptions : ModuleOptionsBase
	{
		/// <summary>
		/// Only holds the base key and map storage plus the obsolete type below.
		/// </summary>
		public DinamicRunModuleOptions() { }
		/// <summary>
		/// Se abilitato, all'apertura del modulo viene definita la Localizzazione locale corrente (di questo modulo).
		/// <remark>Se si apre un modulo diverso da questo, quel modulo dovrà ripristinare lo stato di Localizzazione quando viene riaperto.</remark>
		/// </summary>
		[Obsolete]
		public Type LocalLocalizationCoordinateOfPreviousModule { get; set; }
	}
}
