/*
 * Holds one instantiated behaviour tree built from a SkillTreeInfo config, along with BTreeInput,
 * the per-run data its nodes read. Create builds every node through BNodeFactory, gives it its id,
 * child ids and params, runs OnAwake and registers it in nodeDict. It then resolves child ids into
 * node lists. Start stores the input and fires the one-shot ready callback. Each Update ticks the
 * root until it succeeds or fails, or SetOver forces the end; then every node gets OnComplete, the
 * one-shot complete callback runs and Clear drops the per-run state. Nodes share values through
 * the string-keyed cache.
 */
using Game.BussinessData;
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BTreeInput
    {
        public int relEntityId;
        public GeometryEntitySkill skill;
        public int playSpeed;
        public SkillRelTransInfo transInfo;
        public int targetGrid;
        public int centerGrid;
        public int firstEntityId;
        public int groupIndex;
        public int dragonEntityId;
        public bool isMonster;
        public SkillRelTransParam param;
        public bool isEnergyAtk;
        public bool isImmediateRelease;
    }

    public class BTree : BaseClass
    {
        /// <summary>
        /// Shared by all trees; the first tree created gets id 1.
        /// </summary>
        private static int uniqueid = 0;

        public int frame = 0;
        private int id;
        protected BNode root;
        public BTreeInput input = null;
        private Dictionary<string, System.Object> cacheData;
        /// <summary>
        /// Keyed by config node id; other nodes use it to reach a specific node, as
        /// ActionEndSelectNode does.
        /// </summary>
        public Dictionary<int, BNode> nodeDict;
        public bool isDelete;
        public bool isStart;
        public bool isOver;
        public int baseId;
        public Action readyCallback;
        public Action completeCallback;

        /// <summary>
        /// Static and fetched by the first constructed tree, so all trees share it.
        /// </summary>
        protected static BattleEntityProxy battleEntityProxy;

        public BTree()
        {
            id = GetUniqueId();
            cacheData = new Dictionary<string, System.Object>();
            nodeDict = new Dictionary<int, BNode>();
            if (battleEntityProxy == null)
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
        }

        /// <summary>
        /// isDelete is set first so that an Update in progress sees it after root.Update returns
        /// and stops before touching the cleared fields.
        /// </summary>
        protected override void __delete()
        {
            isDelete = true;
            foreach (var pair in nodeDict)
            {
                pair.Value.DeleteMe();
            }
            root = null;
            nodeDict = null;
            input = null;
            base.__delete();
        }

        public void SetStart(bool flag)
        {
            isStart = flag;
        }

        public bool IsStart()
        {
            return isStart;
        }

        /// <summary>
        /// Storing null removes the key, so a later get returns the default. Any other value is
        /// added or overwrites the existing one.
        /// </summary>
        public void AddCacheData(string key, object data)
        {
            if (null == data)
            {
                cacheData.Remove(key);
                return;
            }
            if (!cacheData.ContainsKey(key))
            {
                cacheData.Add(key, data);
                return;
            }
            cacheData[key] = data;
        }

        /// <summary>
        /// The unboxing cast throws InvalidCastException if the stored object is not a bool; the
        /// same holds for int and T below.
        /// </summary>
        public bool GetCacheDataBool(string key)
        {
            if (!cacheData.TryGetValue(key, out object ret))
            {
                return false;
            }
            return (bool)ret;
        }

        public int GetCacheDataInt(string key)
        {
            if (!cacheData.TryGetValue(key, out object ret))
            {
                return 0;
            }
            return (int)ret;
        }

        public T GetCacheData<T>(string key) where T : class
        {
            if (!cacheData.TryGetValue(key, out object ret))
            {
                return null;
            }
            return (T)ret;
        }

        public void ClearCacheData(string key)
        {
            cacheData.Remove(key);
        }

        public void Start(BTreeInput input)
        {
            // The input is stored before the ready callback so that the callback already sees it.
            this.input = input;
            CallBackReadyComplete();
        }

        public void OnBeforeLoaded()
        {
            CallBackReadyComplete();
        }

        /// <summary>
        /// The field is cleared before invoking, so the callback runs at most once and may register
        /// a new one.
        /// </summary>
        public void CallBackReadyComplete()
        {
            if (null == readyCallback) return;
            Action fun = readyCallback;
            readyCallback = null;
            fun();
        }

        public BTreeInput GetInput()
        {
            return input;
        }

        public void Update(int delta)
        {
            // Nothing runs before Start or after Clear, because input is null in both cases.
            if (input != null)
            {
                // If the related entity is gone, the complete callback runs and state is cleared
                // without the nodes receiving OnComplete.
                if (null == battleEntityProxy.GetEntity(input.relEntityId))
                {
                    CallBackComplete();
                    Clear();
                    return;
                }

                BNodeState s = root.Update(delta);
                // The root's update may have deleted this tree, so the method stops here before
                // using nodeDict.
                if (isDelete)
                    return;
                // isOver ends the run even while the root is still running.
                if (!isOver && s != BNodeState.success && s != BNodeState.failure)
                    return;

                foreach (var pair in nodeDict)
                {
                    pair.Value.OnComplete();
                }
                CallBackComplete();
                Clear();
            }
        }

        public void SetOver(bool flag)
        {
            isOver = flag;
        }

        /// <summary>
        /// After this, Update does nothing until Start supplies new input. Node states are not
        /// touched here; Reset handles that.
        /// </summary>
        public void Clear()
        {
            cacheData.Clear();
            isOver = false;
            input = null;
        }

        public void CallBackComplete()
        {
            if (null == completeCallback)
                return;

            Action fun = completeCallback;
            completeCallback = null;
            fun();
        }

        public void Pause(int paused)
        {
            foreach (var pair in nodeDict)
            {
                pair.Value.OnPause(paused);
            }
        }

        public void SendMessage(string senderId, string msgName, object[] param)
        {
            root.Message(senderId, msgName, param);
        }

        public void GetLocalVariable(string variableName)
        {
        }

        protected virtual object GetGlobalVariable(string variableName)
        {
            return null;
        }

        /// <summary>
        /// Resets each node in dictionary order, unlike BNode.ChildReset, which goes children
        /// first.
        /// </summary>
        public void Reset()
        {
            foreach (var pair in nodeDict)
            {
                pair.Value.BaseReset();
                pair.Value.OnReset();
            }
        }

        /// <summary>
        /// Activator requires T to have a parameterless constructor. A duplicate node id is logged
        /// in debug builds, and then nodeDict.Add throws ArgumentException.
        /// </summary>
        public static T Create<T>(SkillTreeInfo config) where T : BTree
        {
            BTree tree = Activator.CreateInstance<T>();
            tree.baseId = config.id;
            foreach (var pair in config.nodes)
            {
                SkillTreeNodeInfo data = pair.Value;
                BNode node = BNodeFactory.Instance.CreateBNode(data.className, config.id, data.id);
                node.nodeClass = data.className;
                node.id = data.id;
                node.tree = tree;
                node.SetChildList(data.childs);
                node.SetParam(data.param);
                if (DebugUtils.IS_DEBUG && tree.nodeDict.ContainsKey(data.id))
                    Debug.LogErrorFormat("行为树节点重复[行为树名字:{0}][节点id:{1}]", "", data.id);
                node.OnAwake();
                tree.nodeDict.Add(data.id, node);
            }

            // A missing root is only logged, so root stays null.
            if (!tree.nodeDict.TryGetValue(config.root, out tree.root))
                Debug.LogErrorFormat("行为树根节点不存在[行为树id:{0}][根节点id:{1}]", config.id, config.root);

            foreach (var pair in tree.nodeDict)
            {
                List<BNode> list = new List<BNode>();
                List<int> childList = pair.Value.GetChildList();
                for (int i = 0; i < childList.Count; i++)
                {
                    int nodeId = childList[i];
                    // A missing child id is logged, and a null entry is still added, so positions
                    // in the node list match positions in childList.
                    if (!tree.nodeDict.TryGetValue(nodeId, out BNode childNode))
                        Debug.LogErrorFormat("行为树子节点不存在[行为树名字:{0}][节点id:{1}][子节点id:{2}]", config.id, pair.Key, nodeId);
                    list.Add(childNode);
                }
                pair.Value.SetChildNodeList(list);
            }
            tree.Update(0);
            // The result is an instance of T itself.
            return (T)(object)tree;
        }

        /// <summary>
        /// Pre-increments the shared counter, so ids start at 1 and each new tree gets the next
        /// one.
        /// </summary>
        private int GetUniqueId()
        {
            uniqueid++;
            return uniqueid;
        }
    }
}
