/*
 * Label subclass that adds no members; only its type differs from Label.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class HyperLinkLabel : Label
    {
        public HyperLinkLabel() : base()
        {

        }
    }
}
