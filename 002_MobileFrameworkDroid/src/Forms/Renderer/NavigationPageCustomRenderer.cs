/*
 * Android navigation renderers that take over the toolbar's navigation (back/menu) button. Each
 * renderer reads the base NavigationPageRenderer's private _toolbar field through reflection after
 * every layout pass. It then hands that toolbar to a GoBackToolbarManager, which swaps in a click
 * listener suited to the current page. On the root page the listener toggles the main
 * MasterDetailPage menu. On other pages it goes back through the page's own OnGoBack for
 * ContentPageEngine pages, or through the app engine's navigation for all others. Disposing a
 * renderer disposes its manager, which detaches the listener.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MobileFramework.Engine;
using MobileFramework.Forms;
using MobileFramework.Forms.Renderer;
using Plugin.Iconize;
using Plugin.CurrentActivity;
using System;
using System.Reflection;
using FormsPlugin.Iconize.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Exception = System.Exception;
using Console = System.Console;
using View = Android.Views.View;


namespace MobileFramework.Droid.Forms.Renderer {

    /// <summary>
    /// Holds the toolbar whose listener it last replaced, so the listener can be removed before a
    /// new one is set or on disposal.
    /// </summary>
    internal class GoBackToolbarManager {

        /// <summary>
        /// Reflection handle for the private toolbar field, read by the renderers during layout.
        /// </summary>
        internal readonly FieldInfo ToolbarFiled;
        private bool _disposed;
        /// <summary>
        /// Null when no listener is installed.
        /// </summary>
        private Android.Support.V7.Widget.Toolbar customizedToolbar;

        internal GoBackToolbarManager(FieldInfo toolbarField) {
            this.ToolbarFiled = toolbarField;
        }

        /// <summary>
        /// Goes back through the app engine's global navigation without asking the page.
        /// </summary>
        private class DefaultGoBackListener : Java.Lang.Object, View.IOnClickListener {
            public void OnClick(View v) {
                AppEngine.Instance.Navigation.GoBack();
            }
        }

        /// <summary>
        /// Passes the back press to the page's OnGoBack, so the page decides how leaving is
        /// handled.
        /// </summary>
        private class WithCheckGoBackListener
                             : Java.Lang.Object, View.IOnClickListener {

            private readonly ContentPageEngine ContentePage;

            public WithCheckGoBackListener(ContentPageEngine contentPage)
                                                  : base() {
                this.ContentePage = contentPage;
            }

            public void OnClick(View v) {
                ContentePage.OnGoBack();
            }
        }

        /// <summary>
        /// Opens or closes the master menu by flipping IsPresented each time it is clicked.
        /// </summary>
        private class MasterDetailMenuListener
            : Java.Lang.Object, View.IOnClickListener {

            private readonly MasterDetailPage Page;

            public MasterDetailMenuListener(MasterDetailPage page) : base() {
                this.Page = page;
            }

            public void OnClick(View v) {
                Page.IsPresented = !Page.IsPresented;
            }
        }

        /// <summary>
        /// Returns true when the toolbar is stored and either a listener was set or the page has no
        /// root or current page yet. Returns false for a null toolbar, a root page whose main page
        /// is not a MasterDetailPage, or an exception.
        /// </summary>
        internal bool UpdateToolbarInstance<Page>(Page page, Android.Support.V7.Widget.Toolbar toolbar)
            where Page : NavigationPage {

            // A null toolbar returns before RemoveToolbarInstance, so any previously installed
            // listener stays in place.
            if(toolbar == null)
                return false;

            // Clears the old listener first, so only one toolbar at a time holds a replaced
            // listener.
            RemoveToolbarInstance();

            try {
                customizedToolbar = toolbar;

                if(customizedToolbar == null)
                    return false;

                // While pages are still missing, the toolbar is stored but given no listener, and
                // a later layout pass retries.
                if(page.RootPage == null)
                    return true;

                if(page.CurrentPage == null)
                    return true;

                // The root page shows the menu button. It gets the menu toggle only when the main
                // page is a MasterDetailPage; otherwise no listener is set and false is returned.
                if(page.RootPage == page.CurrentPage) {
                    MasterDetailPage homePage =
                        AppEngine.Instance.Navigation.MainPage as MasterDetailPage;
                    if(homePage != null) {
                        customizedToolbar.SetNavigationOnClickListener(
                                  new MasterDetailMenuListener(homePage));
                        return true;
                    }
                    else {
                        return false;
                    }
                }

                // Non-root pages get the page-aware listener when possible and the default engine
                // go-back otherwise.
                ContentPageEngine contentPage = page.CurrentPage as ContentPageEngine;

                if(contentPage == null) {
                    customizedToolbar.SetNavigationOnClickListener(
                        new DefaultGoBackListener());
                }
                else {
                    customizedToolbar.SetNavigationOnClickListener(
                                     new WithCheckGoBackListener(contentPage));
                }

                return true;
            }
            catch(Exception ex) {
                // Errors are logged and reported as false, not rethrown, so a failed setup does
                // not break layout.
                Logger.Instance.Error("Error setup toolbar GoBack listener in IconNavigationPageCustomRenderer",
                                      ex);
                return false;
            }
        }

        internal void RemoveToolbarInstance() {
            if(customizedToolbar == null)
                return;

            // Setting a null listener detaches this manager's handler from the toolbar before the
            // reference is dropped.
            customizedToolbar.SetNavigationOnClickListener(null);
            customizedToolbar = null;
        }

        /// <summary>
        /// Runs once, and only when disposing is true; finalizer-path calls leave the toolbar
        /// untouched.
        /// </summary>
        internal void Dispose(bool disposing) {
            if(disposing && !this._disposed) {
                this._disposed = true;
                RemoveToolbarInstance();
            }
        }
    }

    public class NavigationPageCustomRenderer : NavigationRenderer {

        private readonly GoBackToolbarManager toolbarManager;

        public NavigationPageCustomRenderer()
            : this(CrossCurrentActivity.Current.Activity) {
        }

        /// <summary>
        /// Looks up the private _toolbar field declared on NavigationPageRenderer, which the
        /// manager reads on each layout.
        /// </summary>
        public NavigationPageCustomRenderer(Context context) : base(context) {
            FieldInfo toolbarField = 
                typeof(NavigationPageRenderer).GetTypeInfo().GetDeclaredField("_toolbar");
            toolbarManager = new GoBackToolbarManager(toolbarField);
        }

        /// <summary>
        /// The listener is re-applied after every layout, so it replaces whatever the base renderer
        /// set on the toolbar during layout.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            base.OnLayout(changed, l, t, r, b);
            // The field is read only when this renderer is an instance of the field's declaring
            // type. Otherwise the value is null, and UpdateToolbarInstance returns false without
            // changes.
            var value = toolbarManager.ToolbarFiled.DeclaringType.IsInstanceOfType(this)
                ? (Android.Support.V7.Widget.Toolbar)toolbarManager.ToolbarFiled.GetValue(this)
                : null;
            toolbarManager.UpdateToolbarInstance(Element, value);
        }

        protected override void OnConfigurationChanged(Configuration newConfig) {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Releases the toolbar listener before the base renderer tears itself down.
        /// </summary>
        protected override void Dispose(bool disposing) {
            toolbarManager.Dispose(disposing);
            base.Dispose(disposing);
	    }
    }

    public class IconNavigationPageCustomRenderer : IconNavigationRenderer {

        private readonly GoBackToolbarManager toolbarManager;

        public IconNavigationPageCustomRenderer()
            : this(CrossCurrentActivity.Current.Activity) {
        }

        /// <summary>
        /// The context argument is not passed on; the parameterless base constructor is called.
        /// </summary>
        public IconNavigationPageCustomRenderer(Context context) : base() {

            FieldInfo toolbarField =
                typeof(NavigationPageRenderer).GetTypeInfo().GetDeclaredField("_toolbar");

            toolbarManager = new GoBackToolbarManager(toolbarField);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) {
            base.OnLayout(changed, l, t, r, b);
            // Reads the field with no instance check, unlike the non-icon renderer above.
            var value = (Android.Support.V7.Widget.Toolbar)toolbarManager.ToolbarFiled.GetValue(this);
            toolbarManager.UpdateToolbarInstance(Element, value);
        }

        protected override void OnConfigurationChanged(Configuration newConfig) {
            base.OnConfigurationChanged(newConfig);
        }

        protected override void Dispose(bool disposing) {
            toolbarManager.Dispose(disposing);
            base.Dispose(disposing);
        }
    }
}
