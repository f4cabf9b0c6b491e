namespace MobileFramework.Engine.Module
{
	/// <summary>
	/// Dynamic options pass to Module when a new instance of that is created.
	/// </summary>
	public class AppModuleOptions : ModuleOptionsBase
	{
		/// <summary>
		/// RunOptions starts null until set.
		/// </summary>
		public AppModuleOptions() { }

		/// <summary>
		/// Se la modalità di lancio del modulo è di tipo 'DINAMICO' compare questa proprietà che consente di passare opzioni al modulo.
		/// Opzioni prefedinite
		/// </summary>
		public DinamicRunModuleOptions RunOptions { get; set; }
	}
}
