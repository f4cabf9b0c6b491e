using System;
using System.Linq;
using Xamarin.Forms.Internals;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;

namespace MobileFramework.Engine
{
    public class ModuleMapping
    {
        private const int INITIAL_CAPACITY = 20;
        public readonly System.Collections.Generic.Dictionary<string, IAppModule> ModuleMap;
        public readonly System.Collections.Generic.Dictionary<string, IPictureServiceDescriptor> DescriptorMap;
        public readonly MandatoryMapping Setup;

        internal ModuleMapping()
        {
            ModuleMap = new System.Collections.Generic.Dictionary<string, IAppModule>(INITIAL_CAPACITY);
            DescriptorMap = new System.Collections.Generic.Dictionary<string, IPictureServiceDescriptor>(INITIAL_CAPACITY);
            Setup = new MandatoryMapping(this);
        }

        public IPictureServiceDescriptor AddService(Func<IAppModule> module, string name, Func<IPicture> defaultPicture = null)
        {
            return AddDescriptor(new GenericServiceDescriptor { Service = module, Picture = defaultPicture, Name = name});
        }

        public IPictureServiceDescriptor AddDescriptor(IPictureServiceDescriptor serviceDescriptor)
        {
            // Keys are lowercased, so names are case-insensitive; "Home" and "home" share one
            // entry.
            var name = serviceDescriptor.Name.ToLower();

            DescriptorMap.TryGetValue(name, out IPictureServiceDescriptor descriptor);

            // The first registration of a name wins, and later ones return the existing descriptor
            // unchanged.
            if (descriptor != null)
            {
                return descriptor;
            }

            DescriptorMap.Add(name, serviceDescriptor);
            return serviceDescriptor;
        }

        public IServiceDescriptor AddDescriptor(IServiceDescriptor serviceDescriptor, Func<IPicture> defaultPicture = null)
        {
            var name = serviceDescriptor.Name.ToLower();

            DescriptorMap.TryGetValue(name, out IPictureServiceDescriptor descriptor);

            // The first registration of a name wins, so defaultPicture is ignored when the name
            // already exists.
            if (descriptor != null)
            {
                return descriptor;
            }

            if (serviceDescriptor is IPictureServiceDescriptor service)
            {
                // The existing Picture is overwritten even when defaultPicture is null. Callers in
                // MandatoryMapping pass the descriptor's own picture through DefaultPicture2 to
                // keep it.
                service.Picture = defaultPicture;
                DescriptorMap.Add(name, service);
                return service;
            }

            // A plain IServiceDescriptor is wrapped so the map only ever holds
            // IPictureServiceDescriptor values; the stored Name is the lowercased form.
            var newDescriptor = new GenericServiceDescriptor
            {
                Name = name,
                Service = serviceDescriptor.Service,
                Picture = defaultPicture
            };

            DescriptorMap.Add(name, newDescriptor);
            return newDescriptor;
        }

        /// <summary>
        /// Get AppModule, if not found return Dummy module
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public IAppModule GetModule(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // Blank or null names are mapped to a fixed key so they take the not-found path
                // instead of throwing on ToLower.
                name = "<null>";
            }

            name = name.ToLower();

            //check if instances exists and return it
            ModuleMap.TryGetValue(name, out IAppModule module);

            if (module == null)
            {
                DescriptorMap.TryGetValue(name, out IPictureServiceDescriptor serviceDescriptor);

                //check if exist in DescriptorMap
                if (serviceDescriptor != null)
                {
                    // The service factory runs only on the first lookup. The resulting module is
                    // cached in ModuleMap, and later calls return that same instance.
                    module = AddModuleFromDescriptor(serviceDescriptor.Service?.Invoke(), serviceDescriptor.Picture?.Invoke(), serviceDescriptor.Name);
                }
            }

            //check if not in the Engine
            if (module == null)
            {
                Logger.Instance.Error(() => $"AppModule '{name}' not found, redirect to Dummy", true);
                var options = new AppModuleOptions { Custom = $"AppModule '{name}' not found!" };
                // The dummy is not cached, so every lookup of an unknown name logs again and
                // builds a new DummyService.
                module = new DummyService(name, options);
            }

            return module;
        }


        private IAppModule AddModuleFromDescriptor(IAppModule module, IPicture defaultPicture = null, string name = null)
        {
            if (module == null)
            {
                return null;
            }
            // When no name is given, the module's own Name is used as the key.
            if (string.IsNullOrWhiteSpace(name))
            {
                name = module.Name;
            }

            name = name.ToLower();

            ModuleMap.TryGetValue(name, out IAppModule newModule);

            // A module already cached under this name is kept, and the new one is dropped.
            if (newModule != null)
            {
                return newModule;
            }

            // A null picture leaves the module's current Picture in place.
            if (defaultPicture != null)
            {
                module.Picture = defaultPicture;
            }

            ModuleMap.Add(name, module);
            return module;
        }

        public IPictureServiceDescriptor GetDescriptor(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // Blank or null names are mapped to a fixed key so they take the not-found path
                // instead of throwing on ToLower.
                name = "<null>";
            }

            name = name.ToLower();

            DescriptorMap.TryGetValue(name, out IPictureServiceDescriptor descriptor);

            //check if not in the Engine
            if (descriptor == null)
            {
                Logger.Instance.Error(() => $"ServiceDescriptor '{name}' not found, redirect to Dummy", true);
                // The dummy descriptor is not stored, so DescriptorMap and Contains still report
                // the name as absent.
                descriptor = new DummyServiceDescriptor(new AppModuleOptions { Custom = $"AppModule '{name}' not found!" });
            }

            return descriptor;
        }

        public bool Contains(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            name = name.ToLower();

            if (ModuleMap.ContainsKey(name))
            {
                return true;
            }

            return DescriptorMap.ContainsKey(name);
        }

        public bool Remove(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            name = name.ToLower();

            // The non-short-circuit | makes sure both maps are cleared even when the first removal
            // succeeds.
            return ModuleMap.Remove(name) | DescriptorMap.Remove(name);
        }

        public IPasswordChangeServiceDescriptor ChangePasswordModule { get; internal set; }
        public ILogoutServiceDescriptor LogoutModule { get; internal set; }
        public IServiceDescriptor LoginModule { get; internal set; }

        public int CountModule => ModuleMap.Count;

        public int CountDescriptor => DescriptorMap.Count;

        /// <summary>
        /// Only descriptors count here; cached modules are ignored.
        /// </summary>
        public bool IsEmpty => DescriptorMap.Count == 0;

        public void Dispose(string name)
        {
            // This matches the module's own Name exactly as stored, not the lowercased map key, so
            // case must match.
            ModuleMap.Values.Where(x => x.Name == name).FirstOrDefault()?.DisposeRootPage();
        }

        public void DisposeAll()
        {
            ModuleMap.Values.ForEach(module => module.DisposeRootPage());
        }

        public void DisposeAllBut(string name)
        {
            // ToList copies the values first, so the loop works on a snapshot of the modules.
            ModuleMap.Values.Where(x => x.Name != name).ToList().ForEach(module => module.DisposeRootPage());
        }

        /// <summary>
        /// The root Page if user is anonynous. Usually is the Login Page.
        /// </summary>
        public IServiceDescriptor RootAnonymousModule
        {
            get
            {
                if (rootAnonymousModule == null)
                {
                    Logger.Instance.Error(() => "RootAnonymousModule not defined, redirect to Dummy", true);
                    var options = new AppModuleOptions { Custom = "RootAnonymousModule not defined!" };
                    // The fallback is stored in the field, so the error is logged only once and
                    // later reads return the same dummy.
                    rootAnonymousModule = new DummyServiceDescriptor("root-anonymous-module", options);
                }

                return rootAnonymousModule;
            }
            set { rootAnonymousModule = value; }
        }

        /// <summary>
        /// The root Page if user is logged.
        /// </summary>
        public IServiceDescriptor RootLoggedModule
        {
            get {
                if (rootLoggedModule == null)
                {
                    Logger.Instance.Error(() => "RootLoggedModule not defined, redirect to Dummy", true);
                    var options = new AppModuleOptions { Custom = "RootLoggedModule not defined!" };
                    // The fallback is stored in the field, so the error is logged only once and
                    // later reads return the same dummy.
                    rootLoggedModule = new DummyServiceDescriptor("root-logged-module", options);
                }

                return rootLoggedModule;
            }
            set { rootLoggedModule = value; }
        }

        private IServiceDescriptor rootAnonymousModule;
        private IServiceDescriptor rootLoggedModule;
    }

    /// <summary>
    /// Mandatory setup mapping. The mandatory modules need to be added, otherwise a Dummy module is used
    /// </summary>
    public class MandatoryMapping
    {
        private readonly ModuleMapping moduleMapping;

        internal MandatoryMapping(ModuleMapping moduleMapping)
        {
            this.moduleMapping = moduleMapping;
        }

        /// <summary>
        /// The root module when user is anonymous. Usually is the Login page
        /// </summary>
        /// <param name="serviceDescriptor">Descriptor that holds the service</param>
        /// <param name="defaultPicture">Default picture when picture is not defined in descriptor</param>
        /// <returns>Created service descriptor</returns>
        public IServiceDescriptor AddRootAnonymousService(IServiceDescriptor serviceDescriptor, Func<IPicture> defaultPicture = null)
        {
            // The role points at whatever AddDescriptor returns, which is the earlier descriptor
            // if the name was already registered.
            return moduleMapping.RootAnonymousModule = moduleMapping.AddDescriptor(serviceDescriptor, DefaultPicture2(serviceDescriptor, defaultPicture));
        }

        /// <summary>
        /// The module responsible for the login. Usually is the login Page
        /// </summary>
        /// <param name="serviceDescriptor">Descriptor that holds the service</param>
        /// <param name="defaultPicture">Default picture when picture is not defined in descriptor</param>
        /// <returns>Created service descriptor</returns>
        public IServiceDescriptor AddLoginService(IServiceDescriptor serviceDescriptor, Func<IPicture> defaultPicture = null)
        {
            return moduleMapping.LoginModule = moduleMapping.AddDescriptor(serviceDescriptor, DefaultPicture2(serviceDescriptor, defaultPicture));
        }

        /// <summary>
        /// The root module when user is logged.
        /// </summary>
        /// <param name="serviceDescriptor">Descriptor that holds the service</param>
        /// <param name="defaultPicture">Default picture when picture is not defined in descriptor</param>
        /// <returns>Created service descriptor</returns>
        public IServiceDescriptor AddRootLoggedService(IServiceDescriptor serviceDescriptor, Func<IPicture> defaultPicture = null)
        {
            moduleMapping.RootLoggedModule =  moduleMapping.AddDescriptor(serviceDescriptor, DefaultPicture2(serviceDescriptor, defaultPicture));
            return moduleMapping.RootLoggedModule;
        }

        /// <summary>
        /// The module responsable for the logout. (optional)
        /// </summary>
        /// <param name="serviceDescriptor">Descriptor that holds the service</param>
        /// <param name="defaultPicture">Default picture when picture is not defined in descriptor</param>
        /// <returns>Created service descriptor</returns>
        public T AddLogoutService<T>(T serviceDescriptor, Func<IPicture> defaultPicture = null) where T : ILogoutServiceDescriptor
        {
            // LogoutModule is set to the argument before registration, so it can differ from the
            // returned descriptor when the name was already taken.
            moduleMapping.LogoutModule = serviceDescriptor;
            // AddDescriptor hands back any descriptor already registered under the same name, so
            // this cast only holds if that earlier entry is also a T.
            return (T)moduleMapping.AddDescriptor(serviceDescriptor, DefaultPicture2(serviceDescriptor, defaultPicture));
        }

        /// <summary>
        /// The module responsible for change password. (optional)
        /// </summary>
        /// <param name="serviceDescriptor">Descriptor that holds the service</param>
        /// <param name="defaultPicture">Default picture when picture is not defined in descriptor</param>
        /// <returns>Created service descriptor</returns>
        public T AddChangePasswordService<T>(T serviceDescriptor, Func<IPicture> defaultPicture = null) where T : IPasswordChangeServiceDescriptor
        {
            // ChangePasswordModule is set to the argument before registration, so it can differ
            // from the returned descriptor when the name was already taken.
            moduleMapping.ChangePasswordModule = serviceDescriptor;
            return (T)moduleMapping.AddDescriptor(serviceDescriptor, DefaultPicture2(serviceDescriptor, defaultPicture));
        }

        private Func<IPicture> DefaultPicture2(IServiceDescriptor serviceDescriptor, Func<IPicture> defaultPicture = null)
        {
            // An explicit defaultPicture takes precedence over the picture the descriptor already
            // carries. The result is null when neither is set.
            return defaultPicture ?? (serviceDescriptor as IPictureServiceDescriptor)?.Picture;
        }
    }
}
