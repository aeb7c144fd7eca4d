using System;
using System.Media;
using System.Runtime.InteropServices;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Plays a system sound where it can be heard. Mono plays it on a thread pool thread through
    /// ALSA's default device; where ALSA opens none, that thread loops at full CPU for good (its
    /// stand-in device takes no samples), and the process then took many seconds to end or aborted
    /// at its exit. The device is opened here as Mono opens it, without waiting for a busy one.
    /// </summary>
    public static class Sound
    {
        private static readonly bool heard = Environment.OSVersion.Platform != PlatformID.Unix || AlsaOpens();

        public static void Play(SystemSound sound)
        {
            if (heard) sound.Play();
        }

        private static bool AlsaOpens()
        {
            try
            {
                if (snd_pcm_open(out IntPtr pcm, "default", 0, 1) < 0) return false; // playback, non-blocking
                snd_pcm_close(pcm);
                return true;
            }
            catch (Exception) { return false; } // no libasound: Mono's player falls back to the same loop
        }

        [DllImport("libasound")]
        private static extern int snd_pcm_open(out IntPtr pcm, string name, int stream, int mode);

        [DllImport("libasound")]
        private static extern int snd_pcm_close(IntPtr pcm);
    }
}
