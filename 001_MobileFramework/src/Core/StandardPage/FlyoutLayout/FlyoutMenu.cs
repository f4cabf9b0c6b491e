/*
 * Holds the ordered list of flyout entries: service links, spacers and lines. Fluent calls add
 * entries and return each new item. Linking a service registers its descriptor with ModuleMapping
 * and keeps the descriptor that comes back. CheckAuth turns true as soon as any entry asks for an
 * auth check and is never reset, and from then on ItemList filters entries through the auth
 * service each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    public class FlyoutMenu : IFlyoutMenu
    {
        /// <summary>
        /// Internal constructor, so the list is created inside the engine; Title starts as "Menu".
        /// </summary>
        internal FlyoutMenu()
        {
            FullItemList = new List<IFlyoutMenuItem>();
            Title = "Menu";
        }

        public List<IFlyoutMenuItem> FullItemList { get; private set; }

        public bool CheckAuth { get; private set; }

        public string Title { get; set; }

        /// <summary>
        /// Returns the entry at index 0; the root page uses it for its default detail service.
        /// </summary>
        public IFlyoutMenuItem First() =>
            FullItemList.First();

        [Obsolete("Use LinkWithDescriptor(...)")]
        public IFlyoutMenuItem LinkServiceByName(string moduleName, string title, IPicture picture = null, bool checkAuth = false)
        {
            // Older name-based entry point: it resolves the descriptor by module name and
            // delegates to LinkWithDescriptor.
            IPictureServiceDescriptor descriptor = AppEngine.Instance.ModuleMapping.GetDescriptor(moduleName);
            return LinkWithDescriptor(descriptor, title, picture, checkAuth);
        }

        [Obsolete("Use LinkWithDescriptor(...)")]
        public IFlyoutMenuItem LinkServiceByNameWithCheckAuth(string moduleName, string title, IPicture picture = null)
        {
            IPictureServiceDescriptor descriptor = AppEngine.Instance.ModuleMapping.GetDescriptor(moduleName);
            return LinkWithDescriptor(descriptor, title, picture, true);
        }

        [Obsolete("Use LinkWithDescriptor(...)")]
        public IFlyoutMenuItem First(string moduleName, string title, IPicture picture = null, bool checkAuth = false)
        {
            var descriptor = AppEngine.Instance.ModuleMapping.GetDescriptor(moduleName);

            // When no picture is given, falls back to the descriptor's Picture factory. If that is
            // also null, FlyoutMenuItem supplies its default font icon.
            if (picture is null)
                picture = descriptor.Picture?.Invoke();

            // The OR makes the flag sticky: one auth-checked entry enables filtering for the whole
            // menu.
            CheckAuth |= checkAuth;
            IFlyoutMenuItem item = new FlyoutMenuItem(descriptor, title, picture, checkAuth);
            // Inserting at 0 makes this item what First() returns. Unlike LinkWithDescriptor, this
            // path does not pass the descriptor through AddDescriptor.
            FullItemList.Insert(0, item);
            return item;
        }

        public IFlyoutMenuItem LinkWithDescriptor(IPictureServiceDescriptor serviceDescriptor, string title, IPicture picture = null, bool checkAuth = false)
        {
            if (picture is null)
                picture = serviceDescriptor.Picture?.Invoke();

            CheckAuth |= checkAuth;
            // The item keeps the descriptor that AddDescriptor returns, not the argument.
            serviceDescriptor = AppEngine.Instance.ModuleMapping.AddDescriptor(serviceDescriptor);
            IFlyoutMenuItem item = new FlyoutMenuItem(serviceDescriptor, title, picture, checkAuth);
            FullItemList.Add(item);
            return item;
        }

        /// <summary>
        /// Overload for a plain IServiceDescriptor: the picture must be passed in, because there is
        /// no Picture factory to fall back on.
        /// </summary>
        public IFlyoutMenuItem LinkWithDescriptor(IServiceDescriptor serviceDescriptor, string title, IPicture picture, bool checkAuth = false)
        {
            CheckAuth |= checkAuth;
            serviceDescriptor = AppEngine.Instance.ModuleMapping.AddDescriptor(serviceDescriptor);
            IFlyoutMenuItem item = new FlyoutMenuItem(serviceDescriptor, title, picture, checkAuth);
            FullItemList.Add(item);
            return item;
        }

        public IFlyoutMenuItem Spacer(int height)
        {
            IFlyoutMenuItem item = new FlyoutMenuSpacer(height);
            FullItemList.Add(item);
            return item;
        }

        /// <summary>
        /// Separator entry, 10 units high by default.
        /// </summary>
        public IFlyoutMenuItem Line(int height = 10)
        {
            IFlyoutMenuItem item = new FlyoutMenuLine(height);
            FullItemList.Add(item);
            return item;
        }

        public List<IFlyoutMenuItem> ItemList
        {
            get
            {
                // With no auth-checked entries, returns the same list instance, not a copy.
                if (CheckAuth is false)
                    return FullItemList;

                IAuthService authService = AppEngine.Instance.AuthService;
                // Builds a new list on every read. Entries without CheckAuth, including spacers
                // and lines, are always kept. For example, with A (no check) and B (checked, not
                // permitted), the result is [A].
                return FullItemList.Where(x => x.CheckAuth is false || authService.IsPermitted(x.Service.Name)).ToList();
            }
        }
    }
}
