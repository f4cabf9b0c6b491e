/*
 * Plays sounds embedded in the framework assembly. Each public method passes a fixed file name to
 * play. play asks the owning SoundService for the resource stream, loads it into the plugin's
 * shared CrossSimpleAudioPlayer.Current and starts playback. Because the player is shared, a new
 * beep replaces whatever that player had loaded.
 */
using MobileFramework.Log;
using Plugin.SimpleAudioPlayer;

namespace MobileFramework.Engine.Service
{
    public class Beep
    {
        private readonly SoundService soundService;

        public Beep(SoundService service)
        {
            soundService = service;
        }

        /// <summary>
        /// Returns false without touching the player when no embedded resource matches. Otherwise
        /// it returns the result of Load, and Play is called after Load either way.
        /// </summary>
        bool play(string filename)
        {
            var audioPlayer = CrossSimpleAudioPlayer.Current;
            // For "beep-bell.wav" this looks up "MobileFramework.Resources.Sound.beep-bell.wav".
            var path = soundService.GetSoundStreamFrom.Framework(filename);

            if (path == null)
            {
                return false;
            }
            
            bool result = audioPlayer.Load(path);
            audioPlayer.Play();

            return result;
        }

        public bool Bell() 
        {
            return play("beep-bell.wav");
        }

        public bool Call()
        {
            return play("beep-call.wav");
        }

        public bool Scanner()
        {
            return play("beep-scanner.wav");
        }

        public bool Tone()
        {
            return play("beep-tone.wav");
        }
    }
}
