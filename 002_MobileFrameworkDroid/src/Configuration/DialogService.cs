using Acr.UserDialogs;
using Android.App;

namespace MobileFramework.Droid.Configuration
{
    /// <summary>
    /// Dialog Service
    /// </summary>
    public static class DialogService
    {
        /// <summary>
        /// Dialog service
        /// </summary>
        public class Platform
        {
            /// <summary>
            /// Initializes the specified top activity factory.
            /// </summary>
            /// <param name="topActivityFactory">The top activity factory.</param>
            public static void Initialize(System.Func<Activity> topActivityFactory)
            {
                // A factory is stored rather than an activity, so each dialog looks up the top
                // activity when it is shown, not the one present at startup.
                Xamarin.Forms.DependencyService.RegisterSingleton<IUserDialogs>(new UserDialogsImpl(topActivityFactory));
            }

            /// <summary>
            /// Initializes the specified application.
            /// </summary>
            /// <param name="app">The application.</param>
            public static void Initialize(Application app)
            {
                // The lifecycle callbacks are registered first so CurrentTopActivity is tracked;
                // the lambda below reads it again on each call.
                Acr.UserDialogs.Infrastructure.ActivityLifecycleCallbacks.Register(app);
                Initialize(() => Acr.UserDialogs.Infrastructure.ActivityLifecycleCallbacks.CurrentTopActivity);
            }

            /// <summary>
            /// Initializes the specified activity.
            /// </summary>
            /// <param name="activity">The activity.</param>
            public static void Initialize(Activity activity)
            {
                Acr.UserDialogs.Infrastructure.ActivityLifecycleCallbacks.Register(activity);
                Initialize(() => Acr.UserDialogs.Infrastructure.ActivityLifecycleCallbacks.CurrentTopActivity);
            }
        }
    }
}
