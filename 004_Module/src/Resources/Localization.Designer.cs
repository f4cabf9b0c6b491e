namespace Module.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Module.Resources.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture dell'oggetto thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string BUTTON_CONFIRM {
            get {
                return ResourceManager.GetString("BUTTON_CONFIRM", resourceCulture);
            }
        }
        
        internal static string BUTTON_REFRESH {
            get {
                return ResourceManager.GetString("BUTTON_REFRESH", resourceCulture);
            }
        }
        
        internal static string BUTTON_START {
            get {
                return ResourceManager.GetString("BUTTON_START", resourceCulture);
            }
        }
        
        internal static string BUTTON_STOP {
            get {
                return ResourceManager.GetString("BUTTON_STOP", resourceCulture);
            }
        }
        
        internal static string BUTTON_VERIFY_ACCESS {
            get {
                return ResourceManager.GetString("BUTTON_VERIFY_ACCESS", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFRESH {
            get {
                return ResourceManager.GetString("COMMAND_REFRESH", resourceCulture);
            }
        }
        
        internal static string LABEL_DRIVER {
            get {
                return ResourceManager.GetString("LABEL_DRIVER", resourceCulture);
            }
        }
        
        internal static string LABEL_NOTE {
            get {
                return ResourceManager.GetString("LABEL_NOTE", resourceCulture);
            }
        }
        
        internal static string LABEL_TRAILER_PLATE {
            get {
                return ResourceManager.GetString("LABEL_TRAILER_PLATE", resourceCulture);
            }
        }
        
        internal static string LABEL_TRIP {
            get {
                return ResourceManager.GetString("LABEL_TRIP", resourceCulture);
            }
        }
        
        internal static string LABEL_TRIP_NUMBER {
            get {
                return ResourceManager.GetString("LABEL_TRIP_NUMBER", resourceCulture);
            }
        }
        
        internal static string LABEL_UNKNOWN {
            get {
                return ResourceManager.GetString("LABEL_UNKNOWN", resourceCulture);
            }
        }
        
        internal static string LABEL_WAREHOUSE {
            get {
                return ResourceManager.GetString("LABEL_WAREHOUSE", resourceCulture);
            }
        }
        
        internal static string MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOUR {
            get {
                return ResourceManager.GetString("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOUR", resourceCulture);
            }
        }
        
        internal static string MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOURS {
            get {
                return ResourceManager.GetString("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_HOURS", resourceCulture);
            }
        }
        
        internal static string MESSAGE_DRIVER_EXPECTED_LOAD_TIME_MINUTE {
            get {
                return ResourceManager.GetString("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_MINUTE", resourceCulture);
            }
        }
        
        internal static string MESSAGE_DRIVER_EXPECTED_LOAD_TIME_ZERO {
            get {
                return ResourceManager.GetString("MESSAGE_DRIVER_EXPECTED_LOAD_TIME_ZERO", resourceCulture);
            }
        }
        
        internal static string MESSAGE_PAGE_NOT_FILLED_OUT {
            get {
                return ResourceManager.GetString("MESSAGE_PAGE_NOT_FILLED_OUT", resourceCulture);
            }
        }
        
        internal static string PLACEHOLDER_TRAILER_PLATE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TRAILER_PLATE", resourceCulture);
            }
        }
        
        internal static string PLACEHOLDER_TRIP_NUMBER {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TRIP_NUMBER", resourceCulture);
            }
        }
        
        internal static string PLACEHOLDER_WAREHOUSE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_WAREHOUSE", resourceCulture);
            }
        }
        
        internal static string TITLE_ACCESS_REQUEST_HISTORY {
            get {
                return ResourceManager.GetString("TITLE_ACCESS_REQUEST_HISTORY", resourceCulture);
            }
        }
        
        internal static string TITLE_GATE_ACCESS {
            get {
                return ResourceManager.GetString("TITLE_GATE_ACCESS", resourceCulture);
            }
        }
    }
}
