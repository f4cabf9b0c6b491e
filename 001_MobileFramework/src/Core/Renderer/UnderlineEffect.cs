/*
 * Routing effect whose platform effect is looked up by the combined name
 * "Example.UnderlineEffect".
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Renderer
{
    public class UnderlineEffect : RoutingEffect
    {
        public const string EffectNamespace = "Example";

        public UnderlineEffect() : base(EffectNamespace + ".UnderlineEffect")
        {
        }
    }
}
