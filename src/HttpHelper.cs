/*
 * Sends each request as one protobuf Message POSTed to the server URL, with the player's name in
 * the head. A coroutine waits frame by frame for the HTTP task, so the reply arrives on the main
 * thread. It goes to the caller's callback if one was given, otherwise to listeners of the reply's
 * command. Failures and timeouts deliver null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using tf;

namespace Net
{
    /// <summary>
    /// HTTP通信：每个请求POST一个包给服务器，回复在主线程交给该回复协议号的监听者，
    /// 或交给请求带的回调。请求失败或超时交出null。
    /// </summary>
    public class HttpHelper
    {
        static HttpHelper instance;
        public static HttpHelper HH { get { return instance; } }

        /// <summary>
        /// There is one shared client with its own timeout disabled, so each request's limit comes
        /// only from its cancellation token.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        string url;
        Dictionary<CSCmdType, Action<Message>> listeners = new Dictionary<CSCmdType, Action<Message>>();

        public HttpHelper(string url)
        {
            instance = this;
            this.url = url;
        }

        public void AddListener(CSCmdType cmd, Action<Message> handler)
        {
            Action<Message> handlers;
            listeners.TryGetValue(cmd, out handlers);
            // Combining with a missing entry works from null, so the first handler simply becomes
            // the entry.
            listeners[cmd] = handlers + handler;
        }

        public void RemoveListener(CSCmdType cmd, Action<Message> handler)
        {
            Action<Message> handlers;
            if (listeners.TryGetValue(cmd, out handlers))
                listeners[cmd] = handlers - handler;
        }

        /// <summary>
        /// 发送请求，回复交给监听者（不屏蔽输入，10秒超时）。
        /// </summary>
        public void SendMsg(CSCmdType cmd, object body)
        {
            SendMsg(cmd, body, null, false, 10);
        }

        /// <summary>
        /// 发送请求；callback不为空时回复只交给它；block为等待时屏蔽输入；timeout为超时秒数。
        /// </summary>
        public void SendMsg(CSCmdType cmd, object body, Action<Message> callback, bool block, int timeout)
        {
            Message msg = new Message(new MessageHead { cmd = cmd, name = UserMgr.Instance.Name }, body);
            Client.StartMonoCoroutine(Send(msg, callback, block, timeout));
        }

        IEnumerator Send(Message msg, Action<Message> callback, bool block, int timeout)
        {
            if (block)
                UIManager.Instance.BlockInput(true);
            // Input is blocked before the post starts and released once the task ends, whether it
            // succeeded or not.
            Task<Message> post = Post(msg.ToBytes(), timeout);
            do
            {
                yield return null;
            } while (!post.IsCompleted);
            if (block)
                UIManager.Instance.BlockInput(false);

            // A faulted or cancelled task, including a timeout or a non-success status, yields a
            // null reply.
            Message reply = post.Status == TaskStatus.RanToCompletion ? post.Result : null;
            if (callback != null)
            {
                callback(reply);
                yield break;
            }
            Action<Message> handlers;
            // Without a callback, a null reply is routed to the request command plus one; a failed
            // request with command 100 notifies listeners of 101.
            if (listeners.TryGetValue(reply != null ? reply.Head.cmd : msg.Head.cmd + 1, out handlers) && handlers != null)
                handlers(reply);
        }

        async Task<Message> Post(byte[] data, int timeout)
        {
            using (CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
            {
                HttpResponseMessage res = await client.PostAsync(url, new ByteArrayContent(data), cancel.Token);
                res.EnsureSuccessStatusCode();
                return Message.FromBytes(await res.Content.ReadAsByteArrayAsync(cancel.Token));
            }
        }
    }
}
