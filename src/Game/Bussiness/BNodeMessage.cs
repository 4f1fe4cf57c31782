
/*
 * A composite that waits for messages. OnEnter subscribes eventName with an optional sender filter
 * and zeroes the counter. Each received message is passed back into the tree through the first
 * child's SendMessage and is counted. Excute updates the first child every call but reports
 * running until recvMaxCount messages have arrived. After that it passes on the child's success or
 * failure. OnExit removes the subscription.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 意义：响应事件消息节点
    /// </summary>
    public class BNodeMessage : BNodeComposite
    {
        string eventName = "";
        string senderId = "";
        int recvMaxCount = 1;
        int recvCount;

        public void OnEnter()
        {
            AddMessage(eventName, OnMessage, senderId);
            recvCount = 0;
        }

        public BNodeState Excute(int delta)
        {
            BNodeState state = childNodeList[0].Update(delta);
            if (recvCount < recvMaxCount)
            {
                return BNodeState.running;
            }
            if (state == BNodeState.failure)
            {
                return BNodeState.failure;
            }
            if (state == BNodeState.success)
            {
                return BNodeState.success;
            }
            return BNodeState.running;
        }

        public void OnExit()
        {
            RemoveMessage(eventName);
        }

        public void OnMessage(string msgName, object[] args)
        {
            childNodeList[0].SendMessage(msgName, args);
            recvCount++;
        }
    }
}
