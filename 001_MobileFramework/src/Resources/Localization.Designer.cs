namespace MobileFramework.Resources {
    /// <summary>
    ///    Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization() {
        }
        /// <summary>
        ///   Recupera l'istanza memorizzata nella cache dalla classe ResourceManager.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileFramework.Resources.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite tramite questa classe di risorse fortemente tipizzata.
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
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Apply.
        /// </summary>
        internal static string BUTTON_APPLY_FILTER {
            get {
                return ResourceManager.GetString("BUTTON_APPLY_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Close.
        /// </summary>
        internal static string BUTTON_CLOSE {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a No, grazie.
        /// </summary>
        internal static string BUTTON_NO_THANKS {
            get {
                return ResourceManager.GetString("BUTTON_NO_THANKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Permessi.
        /// </summary>
        internal static string BUTTON_PERMISSIONS {
            get {
                return ResourceManager.GetString("BUTTON_PERMISSIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni.
        /// </summary>
        internal static string BUTTON_SETTINGS {
            get {
                return ResourceManager.GetString("BUTTON_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a ND.
        /// </summary>
        internal static string LABEL_BLANK_VALUE {
            get {
                return ResourceManager.GetString("LABEL_BLANK_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ok.
        /// </summary>
        internal static string LABEL_BOOTCAMP_UserDialogsDateTimePromptBinder {
            get {
                return ResourceManager.GetString("LABEL_BOOTCAMP_UserDialogsDateTimePromptBinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lingua.
        /// </summary>
        internal static string LABEL_LANGUAGE {
            get {
                return ResourceManager.GetString("LABEL_LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lingua.
        /// </summary>
        internal static string LABEL_LOCALIZATION_OPTIONS {
            get {
                return ResourceManager.GetString("LABEL_LOCALIZATION_OPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona theme.
        /// </summary>
        internal static string LABEL_MENU_BOOTCAMP_THEME {
            get {
                return ResourceManager.GetString("LABEL_MENU_BOOTCAMP_THEME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova versione disponibile.
        /// </summary>
        internal static string LABEL_MENU_GOTO_STORE {
            get {
                return ResourceManager.GetString("LABEL_MENU_GOTO_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Notifiche.
        /// </summary>
        internal static string LABEL_MENU_NOTIFICHE {
            get {
                return ResourceManager.GetString("LABEL_MENU_NOTIFICHE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Filtro.
        /// </summary>
        internal static string LABEL_OPEN_FILTER {
            get {
                return ResourceManager.GetString("LABEL_OPEN_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Filtro.
        /// </summary>
        internal static string LABEL_OPEN_FILTER__ {
            get {
                return ResourceManager.GetString("LABEL_OPEN_FILTER**", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Bluetooth.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_BLUETOOTH {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_BLUETOOTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Camera.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_CAMERA {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_CAMERA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rubrica.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_CONTACTS {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_CONTACTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Torcia.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_FLASHLIGHT {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_FLASHLIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Avvio.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_LAUNCHAPP {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_LAUNCHAPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Localizzazione.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_LOCATIONALWAYS {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_LOCATIONALWAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Localizzazione.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_LOCATIOWHENINUSE {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_LOCATIOWHENINUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Microfono.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_MICROPHONE {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_MICROPHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_PHONE {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_PHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Foto.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_PHOTO {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_PHOTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Memoria in lettura.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_STORAGEREAD {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_STORAGEREAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Memoria in scrittura.
        /// </summary>
        internal static string LABEL_PERMISSIONS_CLUSTER_STORAGEWRITE {
            get {
                return ResourceManager.GetString("LABEL_PERMISSIONS_CLUSTER_STORAGEWRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Reset.
        /// </summary>
        internal static string LABEL_RESET_FILTER {
            get {
                return ResourceManager.GetString("LABEL_RESET_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Reset.
        /// </summary>
        internal static string LABEL_RESET_FILTER__ {
            get {
                return ResourceManager.GetString("LABEL_RESET_FILTER**", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Automatica.
        /// </summary>
        internal static string LABEL_SYSTEM_LOCALIZATION {
            get {
                return ResourceManager.GetString("LABEL_SYSTEM_LOCALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tema.
        /// </summary>
        internal static string LABEL_THEME_OPTIONS {
            get {
                return ResourceManager.GetString("LABEL_THEME_OPTIONS", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona una delle seguenti modalità.
        /// </summary>
        internal static string MESSAGE_ACTIONSHEET_PROMPT {
            get {
                return ResourceManager.GetString("MESSAGE_ACTIONSHEET_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Vuoi chiudere l&apos;applicazione?.
        /// </summary>
        internal static string MESSAGE_APP_CLOSE {
            get {
                return ResourceManager.GetString("MESSAGE_APP_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abilitare modalità debug in grado di fornire più tracciamenti per risolvere eventuali problemi.
        /// </summary>
        internal static string MESSAGE_DEBUGMODE_PROMPT {
            get {
                return ResourceManager.GetString("MESSAGE_DEBUGMODE_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna applicazione disponibile per avviare la chiamata.
        /// </summary>
        internal static string MESSAGE_ERROR_MAKE_DIAL_CALL {
            get {
                return ResourceManager.GetString("MESSAGE_ERROR_MAKE_DIAL_CALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna applicazione disponibile per aprire il link indicato.
        /// </summary>
        internal static string MESSAGE_ERROR_OPEN_BROWSER {
            get {
                return ResourceManager.GetString("MESSAGE_ERROR_OPEN_BROWSER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna applicazione disponibile per aprire il link indicato.
        /// </summary>
        internal static string MESSAGE_ERROR_SEND_EMAIL {
            get {
                return ResourceManager.GetString("MESSAGE_ERROR_SEND_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a L&apos;APPLICAZIONE DEVE ESSERE RIAVVIATA, CONTINUARE?.
        /// </summary>
        internal static string MESSAGE_LOCALIZATION_APP_KILL_CONFIRM {
            get {
                return ResourceManager.GetString("MESSAGE_LOCALIZATION_APP_KILL_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Per poter utilizzare l&apos;applicazione devi concedere i seguenti permessi.
        /// </summary>
        internal static string MESSAGE_PERMISSIONS_MANDATORY {
            get {
                return ResourceManager.GetString("MESSAGE_PERMISSIONS_MANDATORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità di visualizzazione..
        /// </summary>
        internal static string PLACEHOLDER_ACTIONSHEET_PROMPT {
            get {
                return ResourceManager.GetString("PLACEHOLDER_ACTIONSHEET_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Seleziona il colore..
        /// </summary>
        internal static string PLACEHOLDER_DEBUGMODE_PROMPT {
            get {
                return ResourceManager.GetString("PLACEHOLDER_DEBUGMODE_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scegli una lingua.
        /// </summary>
        internal static string PLACEHOLDER_LOCALIZATION_OPTIONS {
            get {
                return ResourceManager.GetString("PLACEHOLDER_LOCALIZATION_OPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scegli un tema.
        /// </summary>
        internal static string PLACEHOLDER_THEME_OPTIONS {
            get {
                return ResourceManager.GetString("PLACEHOLDER_THEME_OPTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Canale utilizzato per gestire le notifiche push in foreground.
        /// </summary>
        internal static string PUSH_DEFAULT_CHANNEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PUSH_DEFAULT_CHANNEL_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Canale utilizzato per gestire le notifiche push in background.
        /// </summary>
        internal static string PUSH_SERVICE_CHANNEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PUSH_SERVICE_CHANNEL_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Light.
        /// </summary>
        internal static string THEME_1 {
            get {
                return ResourceManager.GetString("THEME_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dark.
        /// </summary>
        internal static string THEME_2 {
            get {
                return ResourceManager.GetString("THEME_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dark2.
        /// </summary>
        internal static string THEME_3 {
            get {
                return ResourceManager.GetString("THEME_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Theme.
        /// </summary>
        internal static string TITLE_BOOTCAMP_THEME {
            get {
                return ResourceManager.GetString("TITLE_BOOTCAMP_THEME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Theme disponibili.
        /// </summary>
        internal static string TITLE_BOOTCAMP_THEME_DISPLAY {
            get {
                return ResourceManager.GetString("TITLE_BOOTCAMP_THEME_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Theme: Dark.
        /// </summary>
        internal static string TITLE_BOOTCAMP_THEME_JSON_DARK {
            get {
                return ResourceManager.GetString("TITLE_BOOTCAMP_THEME_JSON_DARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Theme: Light.
        /// </summary>
        internal static string TITLE_BOOTCAMP_THEME_JSON_LIGHT {
            get {
                return ResourceManager.GetString("TITLE_BOOTCAMP_THEME_JSON_LIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Debug.
        /// </summary>
        internal static string TITLE_DEBUGMODE_PROMPT {
            get {
                return ResourceManager.GetString("TITLE_DEBUGMODE_PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a di.
        /// </summary>
        internal static string TITLE_FILTER_WORD_OF {
            get {
                return ResourceManager.GetString("TITLE_FILTER_WORD_OF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni.
        /// </summary>
        internal static string TITLE_SETTINGS {
            get {
                return ResourceManager.GetString("TITLE_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aspetto.
        /// </summary>
        internal static string TITLE_SETTINGS_ASPECT {
            get {
                return ResourceManager.GetString("TITLE_SETTINGS_ASPECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cache.
        /// </summary>
        internal static string TITLE_SETTINGS_CACHE {
            get {
                return ResourceManager.GetString("TITLE_SETTINGS_CACHE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Localizzazione.
        /// </summary>
        internal static string TITLE_SETTINGS_LOCALIZATION {
            get {
                return ResourceManager.GetString("TITLE_SETTINGS_LOCALIZATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DEBUG: codice non valido.
        /// </summary>
        internal static string TOAST_DEBUGMODE_NOT_VALID_CODE {
            get {
                return ResourceManager.GetString("TOAST_DEBUGMODE_NOT_VALID_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DEBUG: disattivato.
        /// </summary>
        internal static string TOAST_DEBUGMODE_OFF {
            get {
                return ResourceManager.GetString("TOAST_DEBUGMODE_OFF", resourceCulture);
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a DEBUG: attivato.
        /// </summary>
        internal static string TOAST_DEBUGMODE_ON {
            get {
                return ResourceManager.GetString("TOAST_DEBUGMODE_ON", resourceCulture);
            }
        }
    }
}
