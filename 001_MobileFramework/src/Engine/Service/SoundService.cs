/*
 * Provides a lazily created singleton for audio. It offers the plugin's shared player, a way to
 * create separate players, a Beep helper for the built-in sounds, and a GetStreamFrom used to find
 * embedded sound resources. The constructor resolves the platform IAudioHelper through
 * DependencyService.
 */
using MobileFramework.Log;
using MobileFramework.OnPlatform;
using Plugin.SimpleAudioPlayer;
using System;
using Xamarin.Forms;

namespace MobileFramework.Engine.Service
{
    public sealed class SoundService : ISoundService
    {
        #region Singletone

        private static readonly Lazy<ISoundService> lazy = new Lazy<ISoundService>(() => new SoundService());

        public static ISoundService Instance { get => lazy.Value; }

        private SoundService()
        {
            AudioHelper = DependencyService.Get<IAudioHelper>();
            // Beep keeps this instance and reads GetSoundStreamFrom only when a sound plays, so
            // building it before that property is assigned causes no problem.
            Beep = new Beep(this);
            GetSoundStreamFrom = new GetStreamFrom();
        }

        #endregion

        /// <summary>
        /// Returns the plugin's shared player, the same one Beep loads, so loading a beep replaces
        /// whatever this player had loaded.
        /// </summary>
        public ISimpleAudioPlayer CurrentPlayer => CrossSimpleAudioPlayer.Current;

        /// <summary>
        /// Returns a separate player whose loaded sound does not interfere with the shared one.
        /// </summary>
        public ISimpleAudioPlayer CreateSimpleAudioPlayer()
        {
            return CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
        }

        public Beep Beep { get; private set; }

        public GetStreamFrom GetSoundStreamFrom { get; private set; }

        [Obsolete]
        public IAudioHelper AudioHelper { get; set; }
    }
}
