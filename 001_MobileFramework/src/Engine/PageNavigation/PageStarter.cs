/*
 * Names an ActionChain for page navigation without adding any members.
 */
using MobileFramework.Engine.Utility;

namespace MobileFramework.Engine.PageNavigation
{
    public class PageStarter : ActionChain
    {
        public PageStarter()
        {
        }
    }
}
