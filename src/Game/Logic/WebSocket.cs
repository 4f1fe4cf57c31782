/*
 * Keeps one ClientWebSocket at a time. Connect tears down the previous socket and starts a connect
 * whose continuation sets status and starts Receive on a pool thread. Received messages and
 * failures are queued through GameContext.InvokeNextFrame before they reach the Lua handlers.
 * SendData chains each send behind the one before it, and Disconnect cancels the shared token
 * before aborting so that the loops it stops stay silent.
 */
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using LuaInterface;

namespace Game.Logic
{
    /// <summary>
    /// A binary WebSocket connection through .NET's ClientWebSocket. Received messages and failures are
    /// handed to the Lua handlers set with SetRecv, SetRecvFail and SetSendFail (a table and the name of
    /// its method, called as table:method(...)) on the main thread. The host of the address is the
    /// setting HttpClient.host (this machine unless set), never the address the scripts give.
    /// </summary>
    public class WebSocket
    {
        public const int StatusNone = 0;
        public const int StatusConnecting = 1;
        public const int StatusConnected = 2;
        public const int StatusFailed = 3;
        public const int StatusClosed = 4;

        private ClientWebSocket socket;
        private CancellationTokenSource cancel;
        private volatile int status = StatusNone;
        private readonly object sendLock = new object();
        /// <summary>
        /// Tail of the send chain: each SendData appends after it, and it starts completed so the
        /// first send runs at once.
        /// </summary>
        private Task sending = Task.CompletedTask;

        private LuaTable recvTable, sendFailTable, recvFailTable;
        private string recvFunc, sendFailFunc, recvFailFunc;

        public void SetRecv(LuaTable table, string func)
        {
            recvTable = table;
            recvFunc = func;
        }

        public void SetSendFail(LuaTable table, string func)
        {
            sendFailTable = table;
            sendFailFunc = func;
        }

        public void SetRecvFail(LuaTable table, string func)
        {
            recvFailTable = table;
            recvFailFunc = func;
        }

        /// <summary>True once the connection is open.</summary>
        public bool CheckConnectResult()
        {
            return status == StatusConnected;
        }

        public int GetConnectStatus()
        {
            return status;
        }

        public void Connect(string url)
        {
            Disconnect();
            socket = new ClientWebSocket();
            cancel = new CancellationTokenSource();
            status = StatusConnecting;
            Uri target = HttpClient.ToHost(url).Uri;
            // The continuations capture this socket and token rather than the fields, because a
            // later Connect or Disconnect replaces the fields.
            ClientWebSocket s = socket;
            CancellationToken token = cancel.Token;
            s.ConnectAsync(target, token).ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    // A failed attempt marks Failed only while its socket is still current, so an
                    // attempt cancelled by a newer Connect leaves the newer status alone.
                    if (s == socket) status = StatusFailed;
                    return;
                }
                status = StatusConnected;
                Receive(s, token);
            });
        }

        private async void Receive(ClientWebSocket s, CancellationToken token)
        {
            var buffer = new byte[8192];
            var message = new List<byte>();
            try
            {
                while (s.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await s.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        Post(OnDisconnect);
                        return;
                    }
                    // Messages larger than the buffer arrive over several reads, so a 20000-byte
                    // message needs at least three (8192, 8192, 3616) before EndOfMessage.
                    message.AddRange(new ArraySegment<byte>(buffer, 0, result.Count));
                    if (!result.EndOfMessage) continue;
                    // The posted callback gets a fresh array because message is cleared and reused
                    // for the next message.
                    byte[] data = message.ToArray();
                    message.Clear();
                    Post(() => CallLua(recvTable, recvFunc, data));
                }
            }
            catch (Exception e)
            {
                // After Disconnect, the abort makes ReceiveAsync fail; that failure is expected
                // and is not reported.
                if (token.IsCancellationRequested) return;
                string error = e.Message;
                Post(() => CallLua(recvFailTable, recvFailFunc, error));
            }
        }

        public void SendData(byte[] data)
        {
            ClientWebSocket s = socket;
            if (s == null || status != StatusConnected)
            {
                // This failure is reported at once on the caller's thread, not queued like
                // failures from the send itself.
                CallLua(sendFailTable, sendFailFunc, "not connected");
                return;
            }
            // The lock stops two callers from chaining onto the same tail, which would let their
            // sends overlap. ContinueWith runs whatever the previous send's outcome, so one failed
            // send does not block later ones.
            lock (sendLock)
            {
                // Sends go one after another, as a WebSocket allows one send at a time.
                sending = sending.ContinueWith(_ => s.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, cancel.Token).Wait())
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            // Wait wraps the send's exception, and GetBaseException unwraps it to
                            // the innermost one for the message.
                            string error = task.Exception.GetBaseException().Message;
                            Post(() => CallLua(sendFailTable, sendFailFunc, error));
                        }
                    });
            }
        }

        /// <summary>Closes the connection from this side.</summary>
        public void Disconnect()
        {
            if (socket == null) return;
            // Cancelling before Abort means Receive sees IsCancellationRequested when its read
            // fails.
            cancel.Cancel();
            socket.Abort();
            socket.Dispose();
            socket = null;
            status = StatusClosed;
        }

        /// <summary>The other side closed the connection.</summary>
        public void OnDisconnect()
        {
            Disconnect();
        }

        private static void Post(Action action)
        {
            GameContext.GetInstance().InvokeNextFrame(action);
        }

        private void CallLua<T>(LuaTable table, string func, T arg)
        {
            if (table == null || string.IsNullOrEmpty(func)) return;
            LuaFunction f = table.GetLuaFunction(func);
            // Passing the table as the first argument is what a Lua table:method(arg) call does;
            // an unset handler or a missing function is skipped silently.
            if (f != null) f.Call(table, arg);
        }
    }
}
