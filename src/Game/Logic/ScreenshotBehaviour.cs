/*
 * Runs the capture as a coroutine, so the caller returns at once while the folder and the file are
 * made later that frame.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>Takes a screenshot at the end of the frame into folder/fileName.</summary>
    public class ScreenshotBehaviour : MonoBehaviour
    {
        public void CaptureScreenshot(string folder, string fileName)
        {
            StartCoroutine(Capture(Path.Combine(folder, fileName)));
        }

        private IEnumerator Capture(string path)
        {
            yield return new WaitForEndOfFrame();
            // GetFullPath comes first so that a bare file name still yields a folder; an empty one
            // would make CreateDirectory throw.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            ScreenCapture.CaptureScreenshot(path);
        }
    }
}
