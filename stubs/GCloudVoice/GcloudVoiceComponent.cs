// Stand-in for the GCloud voice SDK's Unity component (GcloudVoiceComponent): there is no
// microphone, speaker or voice service here, so nothing is recorded, sent, translated or played.
// Each call returns its error code at once; the requests that report through a callback
// (message key, upload, download, speech to text) report their failure on the next Update.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GcloudVoiceComponent : MonoBehaviour
{
    public const int Succ = 0;
    public const int ErrNotInitialized = 1;
    public const int ErrNoRecordDevice = 2;
    public const int ErrNoPlayDevice = 3;
    public const int ErrNotRecording = 4;
    public const int ErrFileNotFound = 5;
    public const int ErrServiceUnavailable = 6;

    public int DefaultMsTimeout = 6000;
    public Action<int, string, string> SpeechToTextCall;
    public Action<int> ApplyMessageKeyCall;
    public Action<int, string, string, bool> UploadCall;
    public Action<int, string, string, bool> DownloadCall;
    public Action<int, string> PlayCompleteCall;
    public Action<bool> PauseCall;
    public bool IsAutoUpload;
    public bool IsAutoPlay;
    public bool IsAutoTranslate;

    readonly Queue<Action> pending = new Queue<Action>();
    bool initialized;
    bool logEnabled;
    int maxMessageLength;
    string mode = "Message";

    public int InitEngines(string appId, string appKey, string openId)
    {
        if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(openId)) return ErrNotInitialized;
        initialized = true;
        return Succ;
    }

    public int ApplyMessageKey(int msTimeout)
    {
        if (!initialized) return ErrNotInitialized;
        pending.Enqueue(() => { if (ApplyMessageKeyCall != null) ApplyMessageKeyCall(ErrServiceUnavailable); });
        return Succ;
    }

    public int SetMaxMessageLength(int msTime)
    {
        if (!initialized) return ErrNotInitialized;
        maxMessageLength = msTime;
        return Succ;
    }

    public void SetMode2Message() { mode = "Message"; }
    public void SetMode2RealTime() { mode = "RealTime"; }
    public void SetMode2Translation() { mode = "Translation"; }

    public int StartRecording(string filePath, bool isUpload)
    {
        if (!initialized) return ErrNotInitialized;
        return ErrNoRecordDevice;
    }

    public int StopRecording(bool isUpload)
    {
        if (!initialized) return ErrNotInitialized;
        return ErrNotRecording;
    }

    public int UploadRecordedFile(string filePath, int msTimeout)
    {
        if (!initialized) return ErrNotInitialized;
        if (!File.Exists(filePath)) return ErrFileNotFound;
        pending.Enqueue(() => { if (UploadCall != null) UploadCall(ErrServiceUnavailable, filePath, "", false); });
        return Succ;
    }

    public int DownloadRecordedFile(string fileId, string filePath, int msTimeout, bool isPlay)
    {
        if (!initialized) return ErrNotInitialized;
        pending.Enqueue(() => { if (DownloadCall != null) DownloadCall(ErrServiceUnavailable, filePath, fileId, isPlay); });
        return Succ;
    }

    public int PlayRecordedFile(string filePath)
    {
        if (!initialized) return ErrNotInitialized;
        if (!File.Exists(filePath)) return ErrFileNotFound;
        return ErrNoPlayDevice;
    }

    public int StopPlayFile()
    {
        return initialized ? Succ : ErrNotInitialized;
    }

    public int SpeechToText(string fileId, int language, int msTimeout)
    {
        if (!initialized) return ErrNotInitialized;
        pending.Enqueue(() => { if (SpeechToTextCall != null) SpeechToTextCall(ErrServiceUnavailable, fileId, ""); });
        return Succ;
    }

    /// <summary>No microphone: the level is always 0.</summary>
    public int GetMicLevel() { return 0; }

    /// <summary>No speaker: the level is always 0.</summary>
    public int GetSpeakerLevel() { return 0; }

    public void SetSpeakerVolume(int vol) { }

    public int TestMic()
    {
        return initialized ? ErrNoRecordDevice : ErrNotInitialized;
    }

    /// <summary>Logs the size of a recorded file (there is no length to tell).</summary>
    public void GetFileParam(string filePath)
    {
        if (logEnabled) Debug.Log("voice file " + filePath + ": " + (File.Exists(filePath) ? new FileInfo(filePath).Length + " bytes" : "missing"));
    }

    /// <summary>The length in seconds of a recorded file: "0" here, as nothing was recorded.</summary>
    public string GetFileSecond(string filePath)
    {
        return "0";
    }

    public void EnableLog(bool enable) { logEnabled = enable; }

    public void CreateRoom()
    {
        if (logEnabled) Debug.Log("voice room unavailable in " + mode + " mode");
    }

    void Update()
    {
        while (pending.Count > 0) pending.Dequeue()();
    }
}
