// Stands in for Plugin.SimpleAudioPlayer: CrossSimpleAudioPlayer and a player that reports on the device screen what it plays.
using System;
using System.IO;
using System.Text;
using Xamarin.Essentials;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(Stream audioStream);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        static readonly Lazy<ISimpleAudioPlayer> current = new Lazy<ISimpleAudioPlayer>(CreateSimpleAudioPlayer);

        /// <summary>The shared player.</summary>
        public static ISimpleAudioPlayer Current => current.Value;

        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SimpleAudioPlayerImplementation();
    }

    class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
    {
        byte[] sound;

        /// <summary>Takes the whole stream; an empty one loads nothing.</summary>
        public bool Load(Stream audioStream)
        {
            var copy = new MemoryStream();
            audioStream.CopyTo(copy);
            sound = copy.Length > 0 ? copy.ToArray() : null;
            return sound != null;
        }

        public void Play()
        {
            if (sound != null)
                DeviceScreen.Output($"[sound] {Describe(sound)}");
        }

        /// <summary>A WAV file with the usual 44-byte header is described by its format and length, anything else by its size.</summary>
        static string Describe(byte[] s)
        {
            if (s.Length < 44 || Encoding.ASCII.GetString(s, 0, 4) != "RIFF" || Encoding.ASCII.GetString(s, 8, 8) != "WAVEfmt ")
                return $"{s.Length} bytes";
            int channels = BitConverter.ToInt16(s, 22), rate = BitConverter.ToInt32(s, 24), byteRate = BitConverter.ToInt32(s, 28);
            return $"WAV {rate} Hz, {channels} ch, {(s.Length - 44) / (double)Math.Max(byteRate, 1):0.00} s";
        }
    }
}
