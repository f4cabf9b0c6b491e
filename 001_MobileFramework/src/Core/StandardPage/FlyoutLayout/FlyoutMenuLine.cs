/*
 * A flyout entry drawn as a horizontal line, with both row heights set to height.
 */
namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    public class FlyoutMenuLine : FlyoutMenuItem
    {
        public FlyoutMenuLine(int height = 0) : base()
        {
            Line = true;
            MinHeight = height;
            HeightRequest = height;
        }
    }
}
