// Stand-in for the GCloud voice SDK's manager (gcloud_voice.GCloudVoideManager, VoiceAction,
// GCloudVoiceErr): there is no microphone, speaker or voice service here, so nothing is recorded,
// sent or played. Calls answer with the matching error code at once, and the work that reports
// through completeCallback (sign-in, upload, download) reports its failure on the next Update.
using System;
using System.Collections.Generic;
using System.IO;

namespace gcloud_voice
{
    public enum GCloudVoiceErr
    {
        Success = 0,
        NotInitialized = 1,
        NoRecordDevice = 2,
        NoPlayDevice = 3,
        NotRecording = 4,
        FileNotFound = 5,
        ServiceUnavailable = 6,
        NotAuthorized = 7
    }

    /// <summary>What a finished voice request reports: which request, its result and the file it concerned.</summary>
    public class VoiceAction
    {
        public string action;
        public GCloudVoiceErr code;
        public string filePath;
        public string fileID;

        public VoiceAction(string action, GCloudVoiceErr code, string filePath, string fileID)
        {
            this.action = action;
            this.code = code;
            this.filePath = filePath;
            this.fileID = fileID;
        }
    }

    public class GCloudVoideManager
    {
        static GCloudVoideManager instance;

        readonly Queue<VoiceAction> pending = new Queue<VoiceAction>();
        bool initialized;
        bool offline;
        bool paused;

        public int TimeOut = 6000;
        public bool IsAuthSuccess;
        public string RecordBaseDirectory = "";
        public Action<VoiceAction> completeCallback;

        public static GCloudVoideManager GetInstance()
        {
            if (instance == null) instance = new GCloudVoideManager();
            return instance;
        }

        public void Initialize(string openId, Action<VoiceAction> callback)
        {
            completeCallback = callback;
            initialized = true;
            IsAuthSuccess = false;
        }

        public void ReInitialize()
        {
            pending.Clear();
            initialized = true;
            IsAuthSuccess = false;
        }

        public void SetOfflineMode()
        {
            offline = true;
        }

        public string GetVoiceErrorDescription(GCloudVoiceErr err)
        {
            switch (err)
            {
                case GCloudVoiceErr.Success: return "success";
                case GCloudVoiceErr.NotInitialized: return "voice engine not initialized";
                case GCloudVoiceErr.NoRecordDevice: return "no recording device";
                case GCloudVoiceErr.NoPlayDevice: return "no playback device";
                case GCloudVoiceErr.NotRecording: return "not recording";
                case GCloudVoiceErr.FileNotFound: return "file not found";
                case GCloudVoiceErr.ServiceUnavailable: return "voice service unavailable";
                case GCloudVoiceErr.NotAuthorized: return "not authorized";
                default: return "unknown error " + (int)err;
            }
        }

        /// <summary>Delivers the results of earlier requests to completeCallback (nothing while paused).</summary>
        public void Update()
        {
            if (paused) return;
            while (pending.Count > 0)
            {
                VoiceAction a = pending.Dequeue();
                if (completeCallback != null) completeCallback(a);
            }
        }

        public void RequestAuthKey()
        {
            if (!initialized) return;
            IsAuthSuccess = false;
            pending.Enqueue(new VoiceAction("RequestAuthKey", offline ? GCloudVoiceErr.ServiceUnavailable : GCloudVoiceErr.NotAuthorized, null, null));
        }

        public int StartRecord(string filePath)
        {
            if (!initialized) return (int)GCloudVoiceErr.NotInitialized;
            return (int)GCloudVoiceErr.NoRecordDevice;
        }

        public int StopRecord()
        {
            if (!initialized) return (int)GCloudVoiceErr.NotInitialized;
            return (int)GCloudVoiceErr.NotRecording;
        }

        public int StopRecordAndUpload(string filePath)
        {
            int err = StopRecord();
            if (err == (int)GCloudVoiceErr.NotInitialized) return err;
            pending.Enqueue(new VoiceAction("Upload", GCloudVoiceErr.NotRecording, FullPath(filePath), null));
            return err;
        }

        public int UploadRecordedFile(string filePath)
        {
            if (!initialized) return (int)GCloudVoiceErr.NotInitialized;
            string path = FullPath(filePath);
            if (!File.Exists(path)) return (int)GCloudVoiceErr.FileNotFound;
            pending.Enqueue(new VoiceAction("Upload", GCloudVoiceErr.ServiceUnavailable, path, null));
            return (int)GCloudVoiceErr.Success;
        }

        public int DownloadRecordedFile(string fileID, string filePath)
        {
            if (!initialized) return (int)GCloudVoiceErr.NotInitialized;
            pending.Enqueue(new VoiceAction("Download", GCloudVoiceErr.ServiceUnavailable, FullPath(filePath), fileID));
            return (int)GCloudVoiceErr.Success;
        }

        public int PlayRecordedFile(string filePath)
        {
            if (!initialized) return (int)GCloudVoiceErr.NotInitialized;
            if (!File.Exists(FullPath(filePath))) return (int)GCloudVoiceErr.FileNotFound;
            return (int)GCloudVoiceErr.NoPlayDevice;
        }

        public void StopPlayRecordFile()
        {
        }

        /// <summary>"bytes,seconds" of a recorded file; seconds are unknown here (0). Empty when the file is missing.</summary>
        public string GetRecordFileParam(string filePath)
        {
            string path = FullPath(filePath);
            if (!File.Exists(path)) return "";
            return new FileInfo(path).Length + ",0";
        }

        public void OnResume()
        {
            paused = false;
        }

        public void OnPause()
        {
            paused = true;
        }

        string FullPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || Path.IsPathRooted(filePath) || string.IsNullOrEmpty(RecordBaseDirectory)) return filePath ?? "";
            return Path.Combine(RecordBaseDirectory, filePath);
        }
    }
}
