/*
 * Plays Android asset audio files through MediaPlayer, with the work queued by
 * AppEngine.AsyncAction. PlayMp3File and PlayWavFile both route to PlayAudioFileAsync, which opens
 * the asset, prepares the player and releases it when playback completes or fails.
 */
using Android.Media;
using Android.Content.Res;
using Android.Content;
using Android.App;
using MobileFramework.OnPlatform;
using MobileFramework.Engine;

namespace MobileFramework.Droid.OnPlatform
{
    public class AudioHelper : IAudioHelper
    {
        public AudioHelper()
        {
        }

        /// <summary>
        /// Returns once the work is queued. Errors from opening or preparing the asset are rethrown
        /// inside the queued action, not in this method.
        /// </summary>
        public void PlayAudioFileAsync(string fileName)
        {
            Context context = Android.App.Application.Context;
            MobileFramework.Engine.AppEngine.AsyncAction(() =>
            {
                MediaPlayer player = new MediaPlayer();
                try
                {
                    AssetFileDescriptor afd = context.Assets.OpenFd(fileName);

                    player.Prepared += (s, e) =>
                    {
                        player.Start();
                    };
                    player.Completion += (s, e) =>
                    {
                        player.Release();
                    };
                    // Marking the error handled stops Android from also raising Completion, so
                    // Release runs only once on this path.
                    player.Error += (s, e) =>
                    {
                        e.Handled = true;
                        player.Release();
                    };

                    player.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
                    player.Prepare();
                }
                catch
                {
                    // No event handler will release a player whose setup threw, so the native
                    // player is freed here before rethrowing.
                    player.Release();
                    throw;
                }
            });
        }

        /// <summary>
        /// Both format methods return true as soon as playback is queued. The result does not show
        /// whether the file exists or plays.
        /// </summary>
        public bool PlayMp3File(string fileName)
        {
            this.PlayAudioFileAsync(fileName);
            return true;
        }

        public bool PlayWavFile(string fileName)
        {
            this.PlayAudioFileAsync(fileName);
            return true;
        }
    }
}
