#pragma warning disable 1591

namespace MobileApp.Resources {
    using System;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire di nuovo ResGen
    // con l'opzione /str, oppure ricompilare il progetto VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileApp.Resources.Localization", typeof(Localization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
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
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Order.
        /// </summary>
        internal static string BUTTON_CREATE_ORDER {
            get {
                return ResourceManager.GetString("BUTTON_CREATE_ORDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a SDI:.
        /// </summary>
        internal static string LABEL_ACCOUNTSDI {
            get {
                return ResourceManager.GetString("LABEL_ACCOUNTSDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo.
        /// </summary>
        internal static string LABEL_ADDRESS {
            get {
                return ResourceManager.GetString("LABEL_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comune.
        /// </summary>
        internal static string LABEL_CITY {
            get {
                return ResourceManager.GetString("LABEL_CITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome cliente.
        /// </summary>
        internal static string LABEL_COMPANYNAME {
            get {
                return ResourceManager.GetString("LABEL_COMPANYNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        internal static string LABEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LABEL_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email.
        /// </summary>
        internal static string LABEL_EMAIL {
            get {
                return ResourceManager.GetString("LABEL_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma Email.
        /// </summary>
        internal static string LABEL_EMAIL_CONFERMA {
            get {
                return ResourceManager.GetString("LABEL_EMAIL_CONFERMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova Email.
        /// </summary>
        internal static string LABEL_EMAIL_NEW {
            get {
                return ResourceManager.GetString("LABEL_EMAIL_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome.
        /// </summary>
        internal static string LABEL_FIRSTNAME {
            get {
                return ResourceManager.GetString("LABEL_FIRSTNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice Fiscale.
        /// </summary>
        internal static string LABEL_FISCALCODE {
            get {
                return ResourceManager.GetString("LABEL_FISCALCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome e cognome.
        /// </summary>
        internal static string LABEL_FULLNAME {
            get {
                return ResourceManager.GetString("LABEL_FULLNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Invoice Type*.
        /// </summary>
        internal static string LABEL_INVOICETYPE {
            get {
                return ResourceManager.GetString("LABEL_INVOICETYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cognome.
        /// </summary>
        internal static string LABEL_LASTNAME {
            get {
                return ResourceManager.GetString("LABEL_LASTNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a KG.
        /// </summary>
        internal static string LABEL_MEASURE_ {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a KG.
        /// </summary>
        internal static string LABEL_MEASURE_E_KG {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_E/KG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a LT.
        /// </summary>
        internal static string LABEL_MEASURE_E_LT {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_E/LT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PZ.
        /// </summary>
        internal static string LABEL_MEASURE_E_PZ {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_E/PZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a null.
        /// </summary>
        internal static string LABEL_MEASURE_null {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chilogrammi.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_ {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chilogrammi.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_E_KG {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_E/KG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Litri.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_E_LT {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_E/LT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pezzi.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_E_PZ {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_E/PZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chilogrammi.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_KG {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_KG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chilolitri.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_KL {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_KL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Litri.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_L {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_L", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a null.
        /// </summary>
        internal static string LABEL_MEASURE_UNIT_null {
            get {
                return ResourceManager.GetString("LABEL_MEASURE_UNIT_null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Visura Camerale.
        /// </summary>
        internal static string LABEL_MENU_AGENZIA_ENTRATE {
            get {
                return ResourceManager.GetString("LABEL_MENU_AGENZIA_ENTRATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a CONTATTI.
        /// </summary>
        internal static string LABEL_MENU_CONTATTI {
            get {
                return ResourceManager.GetString("LABEL_MENU_CONTATTI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a DOVE SIAMO.
        /// </summary>
        internal static string LABEL_MENU_DOVE_SIAMO {
            get {
                return ResourceManager.GetString("LABEL_MENU_DOVE_SIAMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Home.
        /// </summary>
        internal static string LABEL_MENU_GATE {
            get {
                return ResourceManager.GetString("LABEL_MENU_GATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Logout.
        /// </summary>
        internal static string LABEL_MENU_LOGOUT {
            get {
                return ResourceManager.GetString("LABEL_MENU_LOGOUT", resourceCulture);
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
        ///   Cerca una stringa localizzata simile a Offers.
        /// </summary>
        internal static string LABEL_MENU_ORDINI {
            get {
                return ResourceManager.GetString("LABEL_MENU_ORDINI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione.
        /// </summary>
        internal static string LABEL_MENU_REGISTRAZIONE {
            get {
                return ResourceManager.GetString("LABEL_MENU_REGISTRAZIONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Settings.
        /// </summary>
        internal static string LABEL_MENU_SETTINGS {
            get {
                return ResourceManager.GetString("LABEL_MENU_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a STORE.
        /// </summary>
        internal static string LABEL_MENU_STORE {
            get {
                return ResourceManager.GetString("LABEL_MENU_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Profilo.
        /// </summary>
        internal static string LABEL_MENU_USER_INFO {
            get {
                return ResourceManager.GetString("LABEL_MENU_USER_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nuova Password.
        /// </summary>
        internal static string LABEL_NEW_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_NEW_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Confirm até Nuova Password.
        /// </summary>
        internal static string LABEL_NEW_PASSWORD2 {
            get {
                return ResourceManager.GetString("LABEL_NEW_PASSWORD2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        internal static string LABEL_NOTE {
            get {
                return ResourceManager.GetString("LABEL_NOTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Vecchia Password.
        /// </summary>
        internal static string LABEL_OLD_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_OLD_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Successivo.
        /// </summary>
        internal static string LABEL_PAGE_AFTER {
            get {
                return ResourceManager.GetString("LABEL_PAGE_AFTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Precedente.
        /// </summary>
        internal static string LABEL_PAGE_BEFORE {
            get {
                return ResourceManager.GetString("LABEL_PAGE_BEFORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        internal static string LABEL_PASSWORD {
            get {
                return ResourceManager.GetString("LABEL_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Payment Type.
        /// </summary>
        internal static string LABEL_PAYMENTTYPE {
            get {
                return ResourceManager.GetString("LABEL_PAYMENTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PEC:.
        /// </summary>
        internal static string LABEL_PEC {
            get {
                return ResourceManager.GetString("LABEL_PEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo PEC / Codice SDI:.
        /// </summary>
        internal static string LABEL_PEC_OR_SDI {
            get {
                return ResourceManager.GetString("LABEL_PEC_OR_SDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono.
        /// </summary>
        internal static string LABEL_PHONE {
            get {
                return ResourceManager.GetString("LABEL_PHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prezzo.
        /// </summary>
        internal static string LABEL_PRICE {
            get {
                return ResourceManager.GetString("LABEL_PRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prodotto.
        /// </summary>
        internal static string LABEL_PRODUCT {
            get {
                return ResourceManager.GetString("LABEL_PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prodotto/Servizio.
        /// </summary>
        internal static string LABEL_PRODUCTSERVICE {
            get {
                return ResourceManager.GetString("LABEL_PRODUCTSERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Provincia.
        /// </summary>
        internal static string LABEL_PROVINCE {
            get {
                return ResourceManager.GetString("LABEL_PROVINCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quantità.
        /// </summary>
        internal static string LABEL_QUANTITY {
            get {
                return ResourceManager.GetString("LABEL_QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nazione.
        /// </summary>
        internal static string LABEL_STATE {
            get {
                return ResourceManager.GetString("LABEL_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Store.
        /// </summary>
        internal static string LABEL_STORE {
            get {
                return ResourceManager.GetString("LABEL_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Taglio Medio*.
        /// </summary>
        internal static string LABEL_TAX_FREE {
            get {
                return ResourceManager.GetString("LABEL_TAX_FREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tax Mode*.
        /// </summary>
        internal static string LABEL_TAX_MODE {
            get {
                return ResourceManager.GetString("LABEL_TAX_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tax *.
        /// </summary>
        internal static string LABEL_TAX_REDUCED {
            get {
                return ResourceManager.GetString("LABEL_TAX_REDUCED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Testo.
        /// </summary>
        internal static string LABEL_TESTO {
            get {
                return ResourceManager.GetString("LABEL_TESTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale (IVA esclusa).
        /// </summary>
        internal static string LABEL_TOTAL {
            get {
                return ResourceManager.GetString("LABEL_TOTAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Importo Totale.
        /// </summary>
        internal static string LABEL_TOTALAMOUNT {
            get {
                return ResourceManager.GetString("LABEL_TOTALAMOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        internal static string LABEL_USERNAME {
            get {
                return ResourceManager.GetString("LABEL_USERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a IVA 22% (Kw).
        /// </summary>
        internal static string LABEL_VAT_TYPE_1 {
            get {
                return ResourceManager.GetString("LABEL_VAT_TYPE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a IVA 15% Coogeneration (cg20060808).
        /// </summary>
        internal static string LABEL_VAT_TYPE_2 {
            get {
                return ResourceManager.GetString("LABEL_VAT_TYPE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a IVA 10% Farmers Exemption - Art. 24027-ter (cg9360).
        /// </summary>
        internal static string LABEL_VAT_TYPE_3 {
            get {
                return ResourceManager.GetString("LABEL_VAT_TYPE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a VAT exemption due Revenue Department.
        /// </summary>
        internal static string LABEL_VATEXEMPTION {
            get {
                return ResourceManager.GetString("LABEL_VATEXEMPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Partita IVA.
        /// </summary>
        internal static string LABEL_VATNUMBER {
            get {
                return ResourceManager.GetString("LABEL_VATNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a CAP.
        /// </summary>
        internal static string LABEL_ZIP {
            get {
                return ResourceManager.GetString("LABEL_ZIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Date not valid.
        /// </summary>
        internal static string MESSAGE_DATE_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_DATE_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Delivery Date not valid.
        /// </summary>
        internal static string MESSAGE_DELIVERYDATE_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_DELIVERYDATE_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Maximum drop not valid.
        /// </summary>
        internal static string MESSAGE_MAXIMUM_DROP_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_MAXIMUM_DROP_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Minimum drop not valid.
        /// </summary>
        internal static string MESSAGE_MINIMUM_DROP_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_MINIMUM_DROP_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Minimum order not valid.
        /// </summary>
        internal static string MESSAGE_MINIMUM_ORDER_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_MINIMUM_ORDER_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Product not valid.
        /// </summary>
        internal static string MESSAGE_PRODUCT_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_PRODUCT_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quantity not valid.
        /// </summary>
        internal static string MESSAGE_QUANTITY_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_QUANTITY_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Store not valid.
        /// </summary>
        internal static string MESSAGE_STORE_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_STORE_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a TTank capacity not valid.
        /// </summary>
        internal static string MESSAGE_TANK_CAPACITY_NOT_VALID {
            get {
                return ResourceManager.GetString("MESSAGE_TANK_CAPACITY_NOT_VALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a SDI.
        /// </summary>
        internal static string PLACEHOLDER_ACCOUNTSDI {
            get {
                return ResourceManager.GetString("PLACEHOLDER_ACCOUNTSDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Indirizzo.
        /// </summary>
        internal static string PLACEHOLDER_ADDRESS {
            get {
                return ResourceManager.GetString("PLACEHOLDER_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comune.
        /// </summary>
        internal static string PLACEHOLDER_CITY {
            get {
                return ResourceManager.GetString("PLACEHOLDER_CITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome cliente.
        /// </summary>
        internal static string PLACEHOLDER_COMPANYNAME {
            get {
                return ResourceManager.GetString("PLACEHOLDER_COMPANYNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        internal static string PLACEHOLDER_DESCRIPTION {
            get {
                return ResourceManager.GetString("PLACEHOLDER_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Email.
        /// </summary>
        internal static string PLACEHOLDER_EMAIL {
            get {
                return ResourceManager.GetString("PLACEHOLDER_EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome.
        /// </summary>
        internal static string PLACEHOLDER_FIRSTNAME {
            get {
                return ResourceManager.GetString("PLACEHOLDER_FIRSTNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice Fiscale.
        /// </summary>
        internal static string PLACEHOLDER_FISCALCODE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_FISCALCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tipologia fatturazione.
        /// </summary>
        internal static string PLACEHOLDER_INVOICETYPE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_INVOICETYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Product.
        /// </summary>
        internal static string PLACEHOLDER_LABEL_PRODUCT {
            get {
                return ResourceManager.GetString("PLACEHOLDER_LABEL_PRODUCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Store.
        /// </summary>
        internal static string PLACEHOLDER_LABEL_STORE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_LABEL_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cognome.
        /// </summary>
        internal static string PLACEHOLDER_LASTNAME {
            get {
                return ResourceManager.GetString("PLACEHOLDER_LASTNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Note.
        /// </summary>
        internal static string PLACEHOLDER_NOTE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_NOTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modalità di pagamento.
        /// </summary>
        internal static string PLACEHOLDER_PAYMENTTYPE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PAYMENTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a PEC.
        /// </summary>
        internal static string PLACEHOLDER_PEC {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PEC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Telefono.
        /// </summary>
        internal static string PLACEHOLDER_PHONE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prezzo.
        /// </summary>
        internal static string PLACEHOLDER_PRICE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prodotto/Servizio.
        /// </summary>
        internal static string PLACEHOLDER_PRODUCT_SERVICE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PRODUCT_SERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Provincia.
        /// </summary>
        internal static string PLACEHOLDER_PROVINCE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_PROVINCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quantità.
        /// </summary>
        internal static string PLACEHOLDER_QUANTITY {
            get {
                return ResourceManager.GetString("PLACEHOLDER_QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nazione.
        /// </summary>
        internal static string PLACEHOLDER_STATE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Taglio medio *.
        /// </summary>
        internal static string PLACEHOLDER_TAX_FREE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TAX_FREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tax Mode.
        /// </summary>
        internal static string PLACEHOLDER_TAX_MODE {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TAX_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Tax *.
        /// </summary>
        internal static string PLACEHOLDER_TAX_REDUCED {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TAX_REDUCED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Importo Totale.
        /// </summary>
        internal static string PLACEHOLDER_TOTAL_AMOUNT {
            get {
                return ResourceManager.GetString("PLACEHOLDER_TOTAL_AMOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Username.
        /// </summary>
        internal static string PLACEHOLDER_USERNAME {
            get {
                return ResourceManager.GetString("PLACEHOLDER_USERNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Partita IVA.
        /// </summary>
        internal static string PLACEHOLDER_VATNUMBER {
            get {
                return ResourceManager.GetString("PLACEHOLDER_VATNUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a CAP.
        /// </summary>
        internal static string PLACEHOLDER_ZIP {
            get {
                return ResourceManager.GetString("PLACEHOLDER_ZIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Order is disabled from this store!.
        /// </summary>
        internal static string STORE_ORDER_DISABLED {
            get {
                return ResourceManager.GetString("STORE_ORDER_DISABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a tema dark.
        /// </summary>
        internal static string THEME_1 {
            get {
                return ResourceManager.GetString("THEME_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a tema amber.
        /// </summary>
        internal static string THEME_2 {
            get {
                return ResourceManager.GetString("THEME_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a tema light.
        /// </summary>
        internal static string THEME_3 {
            get {
                return ResourceManager.GetString("THEME_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a ANAGRAFICHE.
        /// </summary>
        internal static string TITLE_STORE_LIST {
            get {
                return ResourceManager.GetString("TITLE_STORE_LIST", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
