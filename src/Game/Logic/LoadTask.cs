using System;
using System.IO;
using UnityEngine.Networking;

namespace Game.Logic
{
    /// <summary>
    /// Loads the file at root + path (an address, or a file of the package or of the downloaded
    /// resources) through a UnityWebRequest kept in www, and hands the task to CompletedCallback, or
    /// the error to FailureCallback, on the main thread. A task starts the frame after it is made, so
    /// fields set right after New still count. useRandom adds a random query so no cache answers. An
    /// address goes to the host of the setting HttpClient.host, never to the one written in it.
    /// </summary>
    public class LoadTask
    {
        public enum TaskType
        {
            TEXT,
            BIN
        }

        public string root;
        public string path;
        public UnityWebRequest www;
        public Action<LoadTask> CompletedCallback;
        public Action<string> FailureCallback;
        public bool useRandom;
        public TaskType taskType;

        public LoadTask(string path, Action<LoadTask> completedCallback, Action<string> failureCallback)
            : this(string.Empty, path, completedCallback, failureCallback, TaskType.TEXT)
        {
        }

        public LoadTask(string root, string path, Action<LoadTask> completedCallback, Action<string> failureCallback, TaskType taskType)
        {
            this.root = root;
            this.path = path;
            CompletedCallback = completedCallback;
            FailureCallback = failureCallback;
            this.taskType = taskType;
            GameContext.GetInstance().InvokeNextFrame(Start);
        }

        /// <summary>A task whose root is the downloaded resources when they hold path, else the package's.</summary>
        public static LoadTask CreateTaskCalRoot(string path, Action<LoadTask> completedCallback, Action<string> failureCallback, TaskType taskType)
        {
            string root = File.Exists(Path.Combine(PathContext.LocalResPath, path)) ? PathContext.LocalResPath : PathContext.StreamingAssetPath;
            return new LoadTask(root, path, completedCallback, failureCallback, taskType);
        }

        private void Start()
        {
            string url = string.IsNullOrEmpty(root) ? path : root.TrimEnd('/', '\\') + "/" + path;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                var target = HttpClient.ToHost(url);
                if (useRandom)
                {
                    string random = "random=" + UnityEngine.Random.Range(0, int.MaxValue);
                    target.Query = string.IsNullOrEmpty(target.Query) ? random : target.Query.TrimStart('?') + "&" + random;
                }
                url = target.Uri.AbsoluteUri;
            }
            www = UnityWebRequest.Get(url);
            www.SendWebRequest();
            Wait();
        }

        private void Wait()
        {
            if (!www.isDone)
            {
                GameContext.GetInstance().InvokeNextFrame(Wait);
                return;
            }
            if (www.error != null)
            {
                FailureCallback?.Invoke(www.error);
            }
            else
            {
                CompletedCallback?.Invoke(this);
            }
        }
    }
}
