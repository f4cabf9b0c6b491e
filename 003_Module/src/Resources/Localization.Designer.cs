using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Module.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class Localization
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Localization()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Module.Resources.Localization", typeof(Localization).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BUTTON_ESEGUI
        {
            get { return ResourceManager.GetString("BUTTON_ESEGUI", resourceCulture); }
        }

        internal static string BUTTON_LOGIN
        {
            get { return ResourceManager.GetString("BUTTON_LOGIN", resourceCulture); }
        }

        internal static string BUTTON_REGISTRATION
        {
            get { return ResourceManager.GetString("BUTTON_REGISTRATION", resourceCulture); }
        }

        internal static string LABEL_EMAIL
        {
            get { return ResourceManager.GetString("LABEL_EMAIL", resourceCulture); }
        }

        internal static string LABEL_EMAIL_CONFERMA
        {
            get { return ResourceManager.GetString("LABEL_EMAIL_CONFERMA", resourceCulture); }
        }

        internal static string LABEL_EMAIL_NEW
        {
            get { return ResourceManager.GetString("LABEL_EMAIL_NEW", resourceCulture); }
        }

        internal static string LABEL_IMPORTO_ULTIMA_FATTURA
        {
            get { return ResourceManager.GetString("LABEL_IMPORTO_ULTIMA_FATTURA", resourceCulture); }
        }

        internal static string LABEL_INFORMAZIONI
        {
            get { return ResourceManager.GetString("LABEL_INFORMAZIONI", resourceCulture); }
        }

        internal static string LABEL_NOTE
        {
            get { return ResourceManager.GetString("LABEL_NOTE", resourceCulture); }
        }

        internal static string LABEL_PHONE
        {
            get { return ResourceManager.GetString("LABEL_PHONE", resourceCulture); }
        }

        internal static string LABEL_RICORDA_CREDENZIALI
        {
            get { return ResourceManager.GetString("LABEL_RICORDA_CREDENZIALI", resourceCulture); }
        }

        internal static string LABEL_USERNAME
        {
            get { return ResourceManager.GetString("LABEL_USERNAME", resourceCulture); }
        }

        internal static string MESSAGE_EMPTY_MENU
        {
            get { return ResourceManager.GetString("MESSAGE_EMPTY_MENU", resourceCulture); }
        }

        internal static string PLACEHOLDER_EMAIL
        {
            get { return ResourceManager.GetString("PLACEHOLDER_EMAIL", resourceCulture); }
        }

        internal static string PLACEHOLDER_IMPORTO
        {
            get { return ResourceManager.GetString("PLACEHOLDER_IMPORTO", resourceCulture); }
        }

        internal static string PLACEHOLDER_PHONE
        {
            get { return ResourceManager.GetString("PLACEHOLDER_PHONE", resourceCulture); }
        }

        internal static string PLACEHOLDER_USERNAME
        {
            get { return ResourceManager.GetString("PLACEHOLDER_USERNAME", resourceCulture); }
        }

        internal static string TEXT_RECUPERO_OK
        {
            get { return ResourceManager.GetString("TEXT_RECUPERO_OK", resourceCulture); }
        }

        internal static string TITLE_LOGIN
        {
            get { return ResourceManager.GetString("TITLE_LOGIN", resourceCulture); }
        }

        internal static string TITLE_MESSAGGI
        {
            get { return ResourceManager.GetString("TITLE_MESSAGGI", resourceCulture); }
        }

        internal static string TITLE_NEW_REGISTRATION
        {
            get { return ResourceManager.GetString("TITLE_NEW_REGISTRATION", resourceCulture); }
        }
    }
}
