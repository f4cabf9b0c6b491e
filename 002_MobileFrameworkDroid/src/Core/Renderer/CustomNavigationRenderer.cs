using Android.Content;
using MobileFramework.Core;
using MobileFramework.Engine;
using MobileFramework.Log;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(MobileFramework.Core.StandardPage.CustomNavigationPage), typeof(MobileFramework.Droid.Core.Renderer.CustomNavigationRenderer))]

namespace MobileFramework.Droid.Core.Renderer
{
    /// <summary>
    /// Renderer personalizzato che permette di veriicare prima di eseguire un POP sulla pila delle navigation
    /// </summary>
    public class CustomNavigationRenderer : NavigationPageRenderer
    {
        /// <summary>
        /// Consttore del costruttore
        /// </summary>
        /// <param name="context">Il context dell'app</param>
        public CustomNavigationRenderer(Context context)
            : base(context)
        {
            Logger.Instance.Debug(() => "CustomNavigationRenderer load in context");
        }

        /// <summary>
        /// EVento di navigazione PUSH
        /// </summary>
        /// <param name="page">La pagina corrente in cui esegue l'evento</param>
        /// <param name="animated">Amiamzione in corso</param>
        /// <returns>Task just da Xamarin</returns>
        protected override Task<bool> OnPushAsync(Page page, bool animated)
        {
            // Pushing a page that checks go-back resets the permit, so each such page starts out
            // blocked.
            if (page is ICheckGoBack)
            {
                AppEngine.Instance.Navigation.GoBackPermitReset();
            }
            return base.OnPushAsync(page, animated);
        }
        /// <summary>
        /// EVento di navigazione POP
        /// </summary>
        /// <param name="page">La pagina corrente in cui esegue l'evento</param>
        /// <param name="animated">Amiamzione in corso</param>
        /// <returns>Task just da Xamarin</returns>
        protected override Task<bool> OnPopViewAsync(Page page, bool animated)
        {
            var checkable = page as ICheckGoBack;
            // occhio ad AndroidRecurDevice FINISH_EU quando provi le modifiche
            if ((checkable != null) && (!AppEngine.Instance.Navigation.GoBackPermitted))
            {
                // le pagine ICheckGoBack gestiscono il comportamento del back button segnato dall'hardware android
                checkable.GoBackIf();
                // Returning false cancels the pop; the page itself decides through GoBackIf
                // whether to navigate.
                return Task.FromResult<bool>(false);
            }
            return base.OnPopViewAsync(page, animated);
        }
    }
}
