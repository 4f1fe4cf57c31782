using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Records the picture of some cameras into a video. The video settings (cameras, size, bit rate, key
/// frame interval) are kept; this machine has no video encoder, so a recording holds no frames and saving
/// writes an empty file.
/// </summary>
public class RecordManager
{
    private static RecordManager instance;

    public static RecordManager GetInstance()
    {
        if (instance == null) instance = new RecordManager();
        return instance;
    }

    public readonly List<Camera> cameras = new List<Camera>();
    public int width, height, bitRate, keyFrameInterval;
    public bool isRecording;

    /// <summary>Path of the last saved recording; null when there is none.</summary>
    public string savedPath;

    public void SetCamera(Camera camera)
    {
        cameras.Clear();
        cameras.Add(camera);
    }

    public void AddCamera(Camera[] list)
    {
        cameras.AddRange(list);
    }

    public void SetVideoRect(int w, int h)
    {
        width = w;
        height = h;
    }

    public void SetBitRate(int rate)
    {
        bitRate = rate;
    }

    public void SetKeyFrameInterval(int interval)
    {
        keyFrameInterval = interval;
    }

    public void StartRecording()
    {
        isRecording = true;
    }

    public void StopRecording()
    {
        isRecording = false;
    }

    public void SaveRecording()
    {
        StopRecording();
        savedPath = Application.persistentDataPath + "/record.mp4";
        Directory.CreateDirectory(Path.GetDirectoryName(savedPath));
        File.WriteAllBytes(savedPath, new byte[0]);
    }

    public void RemoveRecording()
    {
        if (savedPath != null && File.Exists(savedPath)) File.Delete(savedPath);
        savedPath = null;
    }

    /// <summary>Copies the saved recording to folder/fileName.</summary>
    public void CopyVideoToPath(string folder, string fileName)
    {
        if (savedPath == null) return;
        Directory.CreateDirectory(folder);
        File.Copy(savedPath, Path.Combine(folder, fileName), true);
    }
}
