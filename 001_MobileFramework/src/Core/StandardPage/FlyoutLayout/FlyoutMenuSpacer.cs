/*
 * A blank flyout entry whose row is at least height tall; nothing is drawn.
 */
namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    public class FlyoutMenuSpacer : FlyoutMenuItem
    {
        public FlyoutMenuSpacer(int height = 0) : base()
        {
            Spacer = true;
            MinHeight = height;
        }
    }
}
