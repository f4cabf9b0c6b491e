namespace Module.Resources {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e quindi rieseguire ResGen
    // con l'opzione /str o ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localization {
        
        /// <summary>
        /// Created on first use by the ResourceManager getter and reused for every lookup
        /// afterwards; nothing here ever resets it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until a caller sets Culture; a null culture makes ResourceManager.GetString fall
        /// back to the current thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor exists only so the generated type can be instantiated; all members are
        /// static, so it is never needed for lookups.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localization() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di System.Resources.ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // Lazy creation with no lock: two threads racing here may each build a
            // ResourceManager, but both load the same resources and the last assignment wins, so
            // lookups still agree.
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the namespace plus file name of the embedded .resx
                    // ("Module.Resources.Localization"); renaming either without the other makes
                    // every GetString return null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Module.Resources.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                // Always non-null after the first call, because the branch above assigns before
                // returning.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            // Returns only the override set here, not the culture actually used; null means
            // "follow the UI thread".
            get {
                return resourceCulture;
            }
            // Setting this changes every later lookup through this class, process-wide, because
            // the field is static and not per thread.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a INVIA.
        /// </summary>
        internal static string BUTTON_INVIA {
            get {
                // Each property reads through resourceCulture at call time, so texts follow a
                // Culture change without being reloaded; a key missing from every satellite and
                // the neutral resource yields null rather than an exception.
                return ResourceManager.GetString("BUTTON_INVIA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a SALVA.
        /// </summary>
        internal static string BUTTON_SAVE {
            get {
                return ResourceManager.GetString("BUTTON_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Informativa sulla Privacy.
        /// </summary>
        internal static string CONFIG_DOC_PRIVACY {
            get {
                return ResourceManager.GetString("CONFIG_DOC_PRIVACY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Condizioni di servizio.
        /// </summary>
        internal static string CONFIG_DOC_TERMS_CONDITION {
            get {
                return ResourceManager.GetString("CONFIG_DOC_TERMS_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eventuale Num. Cliente.
        /// </summary>
        internal static string LABEL_ACCOUNTSDI_SHORT {
            get {
                return ResourceManager.GetString("LABEL_ACCOUNTSDI_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice Fiscale.
        /// </summary>
        internal static string LABEL_FISCALCODE_SHORT {
            get {
                return ResourceManager.GetString("LABEL_FISCALCODE_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PEC.
        /// </summary>
        internal static string LABEL_PEC_SHORT {
            get {
                return ResourceManager.GetString("LABEL_PEC_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Partita IVA.
        /// </summary>
        internal static string LABEL_VATNUMBER_SHORT {
            get {
                return ResourceManager.GetString("LABEL_VATNUMBER_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a portaleWSF.htm.
        /// </summary>
        internal static string LINK_INFO_PRIVACY {
            // The value is a page file name, not display text, so translators must keep it
            // pointing to a page that exists for their culture.
            get {
                return ResourceManager.GetString("LINK_INFO_PRIVACY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a condizioniTrasportatori.htm.
        /// </summary>
        internal static string LINK_INFO_TERMS_CONDITION {
            // As with LINK_INFO_PRIVACY, this is a file name looked up per culture, not a visible
            // label.
            get {
                return ResourceManager.GetString("LINK_INFO_TERMS_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il profilo utente non è stato salvato&lt;br /&gt;ripristina i dati precedentemente salvati?.
        /// </summary>
        internal static string MESSAGE_CONFIRM_REGISTRATION_DIRTY {
            // The text contains an HTML line break, so it must be shown by a control that renders
            // markup; a plain label shows the tag literally.
            get {
                return ResourceManager.GetString("MESSAGE_CONFIRM_REGISTRATION_DIRTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Aggiornamento dei dati utente avvenuto con successo.
        /// </summary>
        internal static string MESSAGE_DATI_AGGIORNATI_OK {
            get {
                return ResourceManager.GetString("MESSAGE_DATI_AGGIORNATI_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a i campi Email devono essere uguali.
        /// </summary>
        internal static string MESSAGE_EMAIL_DIFFERENTI {
            get {
                return ResourceManager.GetString("MESSAGE_EMAIL_DIFFERENTI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a email non valida.
        /// </summary>
        internal static string MESSAGE_EMAIL_NO_VALIDE {
            get {
                return ResourceManager.GetString("MESSAGE_EMAIL_NO_VALIDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Errore Download Documento.
        /// </summary>
        internal static string MESSAGE_ERRORE_DOWNLOAD_DOCUMENT {
            get {
                return ResourceManager.GetString("MESSAGE_ERRORE_DOWNLOAD_DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non è stato possibile leggere il codice QR.
        /// </summary>
        internal static string MESSAGE_EXCEPTION_SCANNING_QRCODE_AGENZIA_ENTRATE {
            get {
                return ResourceManager.GetString("MESSAGE_EXCEPTION_SCANNING_QRCODE_AGENZIA_ENTRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a campi contrassegnati da &lt;orange&gt;&lt;bold&gt;*&lt;/bold&gt;&lt;/orange&gt; sono obbligatori.
        /// </summary>
        internal static string MESSAGE_FLAG_MANDATORY {
            // Contains inline formatting tags around the asterisk, so the consumer must interpret
            // them or they appear as raw text.
            get {
                return ResourceManager.GetString("MESSAGE_FLAG_MANDATORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a privacyWSF.htm.
        /// </summary>
        internal static string MESSAGE_INFO_PRIVACY {
            // Returns a page file name although the key says MESSAGE; callers treat it as a
            // document reference, not a sentence.
            get {
                return ResourceManager.GetString("MESSAGE_INFO_PRIVACY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a condizioniWSF.htm.
        /// </summary>
        internal static string MESSAGE_INFO_TERMS_CONDITION {
            get {
                return ResourceManager.GetString("MESSAGE_INFO_TERMS_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a è necessario inserire almeno uno dei campi Proprietario, C.Fiscale, P.Iva.
        /// </summary>
        internal static string MESSAGE_NO_OWNER {
            get {
                return ResourceManager.GetString("MESSAGE_NO_OWNER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a dati non validi.
        /// </summary>
        internal static string MESSAGE_NO_VALID_INPUT {
            get {
                return ResourceManager.GetString("MESSAGE_NO_VALID_INPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a inserire un recapito email valido per la ricezione delle comunicazioni!.
        /// </summary>
        internal static string MESSAGE_NOTE_EMAIL {
            get {
                return ResourceManager.GetString("MESSAGE_NOTE_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a la password è obbligatoria.
        /// </summary>
        internal static string MESSAGE_PASSWORD_MANDATORY {
            get {
                return ResourceManager.GetString("MESSAGE_PASSWORD_MANDATORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a inserire un numero di telefono valido.
        /// </summary>
        internal static string MESSAGE_PHONE_NUMBER_MANDATORY {
            get {
                return ResourceManager.GetString("MESSAGE_PHONE_NUMBER_MANDATORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Centrare il codice QR-code nella visuale e attendere la decodifica del dato.
        /// </summary>
        internal static string MESSAGE_QRCODE_AGENZIA_ENTRATE {
            get {
                return ResourceManager.GetString("MESSAGE_QRCODE_AGENZIA_ENTRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione avvenuta con successo.
        /// </summary>
        internal static string MESSAGE_REGISTRATION_OK {
            get {
                return ResourceManager.GetString("MESSAGE_REGISTRATION_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione effettuata&lt;br&gt;riceverai una mail con le istruzioni per confermare la registrazione!.
        /// </summary>
        internal static string MESSAGE_REGISTRAZIONE_INIVIO_MAIL {
            // Contains an HTML line break like MESSAGE_CONFIRM_REGISTRATION_DIRTY and needs a
            // markup-aware view.
            get {
                return ResourceManager.GetString("MESSAGE_REGISTRAZIONE_INIVIO_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a In errore nel salvataggio.
        /// </summary>
        internal static string MESSAGE_SALVATAGGIO {
            get {
                return ResourceManager.GetString("MESSAGE_SALVATAGGIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Salvataggio del profilo utente avvenuto con successo.
        /// </summary>
        internal static string MESSAGE_SAVE_DATA_OK {
            get {
                return ResourceManager.GetString("MESSAGE_SAVE_DATA_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione Telematica.
        /// </summary>
        internal static string TITLE_AGENZIA_ENTRATE {
            get {
                return ResourceManager.GetString("TITLE_AGENZIA_ENTRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Filtro.
        /// </summary>
        internal static string TITLE_FILTRO_COMPANY {
            get {
                return ResourceManager.GetString("TITLE_FILTRO_COMPANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione Telematica.
        /// </summary>
        internal static string TITLE_QRCODE_AGENZIA_ENTRATE_SCANNER {
            get {
                return ResourceManager.GetString("TITLE_QRCODE_AGENZIA_ENTRATE_SCANNER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione WebTrasporti.
        /// </summary>
        internal static string TITLE_REGISTRATION {
            get {
                return ResourceManager.GetString("TITLE_REGISTRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dati aziendali.
        /// </summary>
        internal static string TITLE_TAB_COMPANY_INFO {
            get {
                return ResourceManager.GetString("TITLE_TAB_COMPANY_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Personali.
        /// </summary>
        internal static string TITLE_TAB_PERSONAL_INFO {
            get {
                return ResourceManager.GetString("TITLE_TAB_PERSONAL_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dati di registrazione.
        /// </summary>
        internal static string TITLE_TAB_REGISTRATION_DATA {
            get {
                return ResourceManager.GetString("TITLE_TAB_REGISTRATION_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Profilo anagrafico utente.
        /// </summary>
        internal static string TITLE_USER_INFORMATION {
            get {
                return ResourceManager.GetString("TITLE_USER_INFORMATION", resourceCulture);
            }
        }
    }
}
