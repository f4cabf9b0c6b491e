/*
 * Sends a password-recovery request built from the username and email the page binds to. When the
 * execute command fires, the two values are posted to the configured recovery endpoint while a
 * loading dialog waits on the task. The response callback then shows an alert: on success, closing
 * it navigates back; on failure, the server's message is shown after the status code is logged.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.ViewModel;
using MobileFramework.Engine.Service;
using MobileFramework.Engine.Authentication.DTO;
using MobileFramework.Http;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Localization;
using Xamarin.Forms;
using static MobileFramework.Engine.Authentication.DTO.RecoveryPasswordDTO;

namespace MobileFramework.Core.StandardPage.Password
{
    /// <summary>
    /// The page type passed to the base class is what the Page property returns, and its Title is
    /// used for the alert headings.
    /// </summary>
    public class RecoveryPasswordViewModel : ContentPageViewModelBase<RecoveryPasswordPage>
    {
        public RecoveryPasswordViewModel(RecoveryPasswordPage page) : base(page)
        {
        }

        #region [ BINDINGS ]
        /// <summary>
        /// Username dell'utente.
        /// </summary>
        public string Username
        {
            get { return BindingGet<string>(); }
            set { BindingSet<string>(value); }
        }

        /// <summary>
        /// Email dell'utente.
        /// </summary>
        public string Email
        {
            get { return BindingGet<string>(); }
            set { BindingSet<string>(value); }
        }

        /// <summary>
        /// Design dei bottoni esegui. 
        /// </summary>
        public ThemeDataButton ButtonDesign
        {
            get { return BindingGet<ThemeDataButton>(); }
            set { BindingSet<ThemeDataButton>(value); }
        }
        #endregion

        #region [ COMMAND ]
        // Commands
        public Command EseguiCommand
        {
            // The command reads Username and Email when it executes, not when it is created, so it
            // uses whatever the page has bound at that moment.
            get
            {
                return BindedCommand(() =>
                {
                    // When DoubleClick reports true, the command stops before any request is
                    // built, so repeated taps do not post twice while a call is pending.
                    if (DoubleClick())
                        return;

                    // Imposta il modello di input.
                    RecoveryPasswordInputDTO inputModel = new RecoveryPasswordInputDTO()
                    {
                        Username = this.Username,
                        Email = this.Email
                    };

                    // Ottiene il client HTTP REST.
                    IHttpRestRequest<EmptyOutputDTO> req = appEngine.HttpRequest<EmptyOutputDTO>(
                        Config.ConfigData.Server.WebApi.System.RecoveryPassword, null);

                    // Esegue il POST per il recupero della password.
                    DialogService.Instance.Loading.StartTaskWithWaiting(req.DoPostAsync(inputModel, (result) =>
                    {
                        // This runs before the result is checked, so the DoubleClick state is
                        // cleared on the success path and on the failure path alike.
                        DoubleClickOff();

                        // Navigation happens only in the alert's close callback, so the user stays
                        // on this page until they dismiss the confirmation.
                        if (result.IsValid)
                        {
                            // Ok
                            logger.Info(() => { return "Recovery password success!"; });

                            // Messaggio di alert che la password è stata recuperata.
                            DialogService.Instance.Alert(Page.Title, I18n.Translate("TEXT_RECUPERO_OK"), () =>
                            {
                                // Eseguo il back della pagina
                                appEngine.Navigation.GoBack(false);
                            });
                        }
                        else
                        {
                            // Errore
                            logger.Error(() => { return "Error in recovery password: StatusCode ='" + result.StatusCode.ToString() + "'"; }, false);

                            // Alert
                            DialogService.Instance.Alert(Page.Title, result.Message);
                        }
                    }));
                });
            }
        }
        #endregion
    }
}
