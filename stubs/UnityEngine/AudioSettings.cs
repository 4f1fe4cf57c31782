// Stand-in for Unity's UnityEngine.AudioSettings: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class AudioSettings
    {
        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);
        /// <summary>
        /// Gives a zeroed configuration, where Unity returns the current one.
        /// </summary>
        public static UnityEngine.AudioConfiguration GetConfiguration() { return default; }
        /// <summary>
        /// Ignores the configuration and returns false; Unity applies it.
        /// </summary>
        public static bool Reset(UnityEngine.AudioConfiguration arg0) { return default; }
        public static UnityEngine.AudioSpeakerMode driverCapabilities { get; set; }
        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged;
        public static float dspTime { get; set; }
        public static int outputSampleRate { get; set; }
        public static UnityEngine.AudioSpeakerMode speakerMode { get; set; }
        public static UnityEngine.AudioSpatialExperience audioSpatialExperience { get; set; }
        public static void GetDSPBufferSize(out int arg0, out int arg1) { arg0 = default; arg1 = default; }
        public static string GetSpatializerPluginName() { return default; }
    }
}
