/*
 * Base class of every behaviour-tree node, plus the record that binds a message name to a handler.
 * BTree.Create fills tree, id, childList and param, then wires childNodeList. Update drives the
 * lifecycle: OnStart on the first tick after the node is inactive, OnUpdate on every tick, and
 * OnEnd once a result other than running comes back, which returns the node to inactive. Messages
 * travel from the root through running nodes only. Each node passes a message to its children
 * before invoking its own handler. Cache data and input are read through the owning tree, and the
 * typed parameter getters fall back to defaults when a key is absent.
 */
using System.Collections.Generic;
using System;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// One message subscription: a callback plus an optional sender filter.
    /// </summary>
    public class BNodeMessageElement
    {
        private string senderId;
        private Action<String, object[]> fun;

        /// <summary>
        /// A null SenderId means Message accepts the message from any sender.
        /// </summary>
        public string SenderId { get { return senderId; } }

        public void SetSenderId(string senderId)
        {
            this.senderId = senderId;
        }

        public void SetToFunc(Action<string, object[]> fun)
        {
            this.fun = fun;
        }

        public void Callback(string msgName, object[] param)
        {
            fun(msgName, param);
        }
    }
    public class BNode : BaseClass
    {
        //消息表
        Dictionary<string, BNodeMessageElement> messageDict = new Dictionary<string, BNodeMessageElement>();

        public BTree tree;
        public int id;
        /// <summary>
        /// Child node ids as listed in the config. BTree.Create resolves them into childNodeList in
        /// the same order, so index i refers to the same child in both lists.
        /// </summary>
        public List<int> childList = new List<int>();
        protected List<BNode> childNodeList = new List<BNode>();
        private string senderId;
        public string nodeClass;
        public Dictionary<string, DynamicValueInfo> param;
        /// <summary>
        /// Only the tree link and the id list are dropped here.
        /// </summary>
        protected override void __delete()
        {
            tree = null;
            childList = null;
            base.__delete();
        }
        public void SetParam(Dictionary<string, DynamicValueInfo> param)
        {
            this.param = param;
        }

        /// <summary>
        /// Copies the ids into the existing list instance instead of keeping the caller's array.
        /// </summary>
        public void SetChildList(int[] childList)
        {

            this.childList.Clear();
            foreach (int child in childList)
            {
                this.childList.Add(child);
            }
        }

        public List<int> GetChildList()
        {
            return childList;
        }

        /// <summary>
        /// Copies the resolved nodes into this node's own list, so later changes to the caller's
        /// list do not affect it.
        /// </summary>
        public void SetChildNodeList(List<BNode> childNodeList)
        {
            this.childNodeList.Clear();
            foreach (BNode node in childNodeList)
            {
                this.childNodeList.Add(node);
            }
        }

        protected BNodeState state;
        /// <summary>
        /// Returns at once unless this node is running, so an idle subtree receives nothing.
        /// Children are visited first, then this node's own handler, which runs only when the name
        /// is subscribed and any sender filter matches.
        /// </summary>
        public void Message(String senderId, String msgName, object[] param)
        {
            if (state != BNodeState.running)
            {
                return;
            }

            foreach (var node in childNodeList)
            {
                node.Message(senderId, msgName, param);
            }

            BNodeMessageElement ele;
            if (!messageDict.TryGetValue(msgName, out ele))
            {
                return;
            }
            if (null != ele.SenderId && ele.SenderId != senderId)
            {
                return;
            }
            ele.Callback(msgName, param);
        }

        /// <summary>
        /// An empty senderId leaves the filter null, meaning any sender is accepted. Subscribing
        /// the same name again replaces the earlier handler; debug builds also log an error.
        /// </summary>
        public void AddMessage(string msgName, Action<String, object[]> callback, string senderId)
        {
            if (DebugUtils.IS_DEBUG && messageDict.ContainsKey(msgName))
                Debug.LogErrorFormat("行为树重复添加消息[消息名:{0}][senderId:{1}]", msgName, senderId);
            BNodeMessageElement ele = new BNodeMessageElement();
            if (senderId != "")
            {
                ele.SetSenderId(senderId);
            }
            ele.SetToFunc(callback);
            messageDict[msgName] = ele;
        }

        public void RemoveMessage(string msgName)
        {
            if (!messageDict.ContainsKey(msgName))
            {
                return;
            }
            messageDict.Remove(msgName);
        }

        /// <summary>
        /// Goes through the tree so the message starts again at the root and reaches every running
        /// node.
        /// </summary>
        public void SendMessage(string msgName, object[] param)
        {
            tree.SendMessage(senderId, msgName, param);
        }

        public bool IsStart()
        {
            return tree.IsStart();
        }

        public BTreeInput GetInput()
        {
            return tree.GetInput();
        }

        /// <summary>
        /// A node detached from its tree reports success without running. A node that finishes here
        /// goes back to inactive, so its next Update calls OnStart again. This is how composites
        /// restart a child.
        /// </summary>
        public BNodeState Update(int delta)
        {
            if (tree == null)
                return BNodeState.success;

            if (state == BNodeState.inactive)
            {
                OnStart();
                state = BNodeState.running;
            }
            BNodeState s = OnUpdate(delta);
            if (s != BNodeState.running)
            {
                OnEnd();
                state = BNodeState.inactive;
            }
            return s;
        }

        public void UpdateRender(float delta, float lerp)
        {
            OnUpdateRender(delta, lerp);
        }

        public void AddCacheData(string key, object data)
        {
            tree.AddCacheData(key, data);
        }

        public int GetCacheDataInt(string key)
        {
            return tree.GetCacheDataInt(key);
        }

        public bool GetCacheDataBool(string key)
        {
            return tree.GetCacheDataBool(key);
        }

        public T GetCacheData<T>(string key) where T : class
        {
            return tree.GetCacheData<T>(key);
        }

        /// <summary>
        /// Depth first: every descendant is reset to inactive and receives OnReset before this node
        /// does.
        /// </summary>
        public void ChildReset()
        {
            foreach (var child in childNodeList)
            {
                child.ChildReset();
            }
            BaseReset();
            OnReset();
        }

        public void BaseReset()
        {
            state = BNodeState.inactive;
        }

        public virtual void OnAwake()
        {

        }

        protected virtual void OnStart()
        {

        }

        protected virtual BNodeState OnUpdate(int delta)
        {
            return BNodeState.success;
        }

        public virtual void OnLastUpdate(int delta)
        {

        }

        protected virtual void OnUpdateRender(float delta, float lerp)
        {

        }

        protected virtual void OnEnd()
        {

        }

        public virtual void OnPause(int paused)
        {

        }

        public virtual void OnComplete()
        {

        }

        public virtual void OnReset()
        {

        }

        public virtual void OnFinish()
        {

        }

        /// <summary>
        /// Shared by all nodes of all trees and never reset. The first call in the process returns
        /// 1 and each later call returns the next integer.
        /// </summary>
        private static int loaderUniqueId = 0;
        public int GetLoaderUniqueID()
        {
            loaderUniqueId++;
            return loaderUniqueId;
        }

        public bool ExistsParam(string key)
        {
            return param.ContainsKey(key);
        }

        /// <summary>
        /// The typed getters return 0, 0, null or false for a missing key. param must already be
        /// set through SetParam.
        /// </summary>
        public int GetInt(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetInt();

            return 0;
        }

        public float GetFloat(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetFloat();

            return 0;
        }

        public string GetString(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetString();

            return null;
        }

        public bool GetBool(string key)
        {
            return param.TryGetValue(key, out var value) && value.GetBool();
        }

        protected VInt3 GetVInt3(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetVInt3();

            return VInt3.Pop();
        }

        public List<int> GetIntArray(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetArrayInt();

            return null;
        }

        public List<List<int>> GetIntArrayArray(string key)
        {
            if (param.TryGetValue(key, out var value))
                return value.GetArrayArrayInt();

            return null;
        }
    }
}
