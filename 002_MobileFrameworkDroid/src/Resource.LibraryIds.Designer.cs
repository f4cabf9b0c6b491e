#pragma warning disable 1591

namespace MobileFramework.Droid
{
	/// <summary>
	/// The two generated ids the code reads that the other designer files do not hold (a real Android build
	/// regenerates all of them from the libraries' resources).
	/// </summary>
	public partial class Resource
	{
		public partial class Id
		{
			// aapt resource value: 0x7f0800a0
			public static int home = 2131230880;
		}

		public partial class Drawable
		{
			// aapt resource value: 0x7f070010
			public static int abc_switch_thumb_material = 2131165200;
		}
	}
}

#pragma warning restore 1591
