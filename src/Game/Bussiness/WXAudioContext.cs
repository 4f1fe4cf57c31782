/*
 * Audio context with the calls of a player but no playback: Load only records the key, every other
 * method returns at once, and the queries report volume 0, not playing and state 0.
 */
using UnityEngine;

namespace Game.Bussiness
{
	public class WXAudioContext
	{
        public string audioKey;

        public WXAudioContext()
        {
        }

        public void Load(string key, string src, bool useWeb)
        {
            // Only the key is kept; src and useWeb are not stored.
            this.audioKey = key;
        }

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
        }

        public void SetLoop(bool loop)
        {
        }

        public void SetVolume(float vol)
        {
        }

        public float GetVolume()
        {
            return 0f;
        }

        public void SetStartTime(float startTime)
        {
        }

        public bool IsPlaying()
        {
            return false;
        }

        public void Dispose()
        {
        }

        public int GetState()
        {
            return 0;
        }
    }
}
