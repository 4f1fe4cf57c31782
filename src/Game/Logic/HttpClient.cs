using System;
using System.Collections.Generic;
using Game.Bussiness;

namespace Game.Logic
{
    /// <summary>
    /// Sends a GET request and hands the answer text to onSuccess, or the error text to onFailure,
    /// on the main thread (through CSUpdater, the frame after it arrived). Every URL goes to the
    /// host of the setting HttpClient.host (environment GAME_HTTP_HOST, this machine by default)
    /// instead of the address written in the code.
    /// </summary>
    public class HttpClient
    {
        public static string host = Environment.GetEnvironmentVariable("GAME_HTTP_HOST") ?? "127.0.0.1";

        private static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static readonly Queue<Action> answers = new Queue<Action>();
        private static bool isRegistered;

        public void SendRequest(string url, Action<string> onSuccess, Action<string> onFailure)
        {
            if (!isRegistered)
            {
                isRegistered = true;
                CSUpdater.Instance.AddUpdate(CSUpdateType.Update, Deliver);
            }
            Uri target;
            try
            {
                target = new UriBuilder(url) { Host = host }.Uri;
            }
            catch (UriFormatException e)
            {
                onFailure?.Invoke(e.Message);
                return;
            }
            http.GetAsync(target).ContinueWith(task =>
            {
                Action answer;
                if (task.IsFaulted || task.IsCanceled)
                {
                    string error = task.Exception != null ? task.Exception.GetBaseException().Message : "request cancelled";
                    answer = () => onFailure?.Invoke(error);
                }
                else if (!task.Result.IsSuccessStatusCode)
                {
                    string error = ((int)task.Result.StatusCode).ToString();
                    answer = () => onFailure?.Invoke(error);
                }
                else
                {
                    string text = task.Result.Content.ReadAsStringAsync().Result;
                    answer = () => onSuccess?.Invoke(text);
                }
                lock (answers)
                {
                    answers.Enqueue(answer);
                }
            });
        }

        private static void Deliver(float delta)
        {
            while (true)
            {
                Action answer;
                lock (answers)
                {
                    if (answers.Count == 0) return;
                    answer = answers.Dequeue();
                }
                answer();
            }
        }
    }
}
