/*
 * Finishes the tree node whose id comes from the configured nodeId by calling its OnFinish, and
 * succeeds in the same update.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Game.Bussiness
{
    public class ActionEndSelectNode : BNodeAction
    {
        int nodeId;

        public override void OnAwake()
        {
            nodeId = GetInt("nodeId");
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (tree.nodeDict.TryGetValue(nodeId, out BNode node))
                node.OnFinish();

            return BNodeState.success;
        }
    }
}
