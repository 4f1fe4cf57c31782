/*
 * Turns a node class name from a skill-tree config into a new BNode. Build checks a fixed table of
 * names and constructs the matching class directly. Any other name falls back to reflection:
 * ClassUtils looks up Game.Bussiness.<name> in the AssemblyCSharp assembly and creates an instance
 * of it. BTree.Create calls this once per config node through the shared Instance.
 */
using System;
using UnityEngine;
using Game.Logic;

namespace Game.Bussiness
{
    public class BNodeFactory
    {
        /// <summary>
        /// The constructor is private, so this field is the only instance.
        /// </summary>
        public static BNodeFactory Instance = new BNodeFactory();

        private BNodeFactory()
        {
        }

        /// <summary>
        /// configId and nodeId are used only in the error message that reports an unknown class.
        /// </summary>
        public BNode CreateBNode(string className, int configId, int nodeId)
        {
            BNode node = Build(className);
            if (node == null)
            {
                // For example, BNodeMessage, which is not in Build's table, is looked up as
                // Game.Bussiness.BNodeMessage.
                string name = "Game.Bussiness." + className;
                Type type = ClassUtils.GetClass(AssemblyType.AssemblyCSharp, name);
                if (type == null)
                    PrintUtils.LogErrorFormat("行为树节点类型不存在[行为树id:{0}][节点id:{1}][class:{2}]", configId, nodeId, className);
                node = ClassUtils.CreateInstance<BNode>(type);
            }
            return node;
        }

        /// <summary>
        /// Compares names exactly and case-sensitively. Registering a class here lets it be created
        /// without the reflection lookup in CreateBNode.
        /// </summary>
        private BNode Build(string className)
        {
            if (className == "BNodeParallel")
            {
                return new BNodeParallel();
            }
            if (className == "BNodeSequence")
            {
                return new BNodeSequence();
            }

            if (className == "ActionPlayAnim")
            {
                return new ActionPlayAnim();
            }
            if (className == "ActionWait")
            {
                return new ActionWait();
            }
            if (className == "ActionSound")
            {
                return new ActionSound();
            }
            if (className == "LoopDecorator")
            {
                return new LoopDecorator();
            }
            if (className == "ActionLineFlyAttack")
            {
                return new ActionLineFlyAttack();
            }
            if (className == "ActionEntityStaticEffect")
            {
                return new ActionEntityStaticEffect();
            }
            if (className == "ActionFlyAttack")
            {
                return new ActionFlyAttack();
            }
            if (className == "ActionLineTrackAttack")
            {
                return new ActionLineTrackAttack();
            }
            if (className == "ActionSummonHeroUnit")
            {
                return new ActionSummonHeroUnit();
            }
            if (className == "ActionPlayFlySpineAnim")
            {
                return new ActionPlayFlySpineAnim();
            }
            if (className == "ActionAnewSelectTarget")
            {
                return new ActionAnewSelectTarget();
            }
            if (className == "ActionEndSelectNode")
            {
                return new ActionEndSelectNode();
            }
            if (className == "ActionNormalAttack")
            {
                return new ActionNormalAttack();
            }
            if (className == "ActionTargetEntityEffect")
            {
                return new ActionTargetEntityEffect();
            }
            if (className == "ActionFlyBombingAttack")
            {
                return new ActionFlyBombingAttack();
            }
            if (className == "ActionLaserBallAttack")
            {
                return new ActionLaserBallAttack();
            }
            if (className == "ActionTargetPosEffect")
            {
                return new ActionTargetPosEffect();
            }
            if (className == "ActionAnewSetTransInfo")
            {
                return new ActionAnewSetTransInfo();
            }
            if (className == "ActionRotateToPos")
            {
                return new ActionRotateToPos();
            }
            if (className == "ActionPromptMultistepAttack")
            {
                return new ActionPromptMultistepAttack();
            }
            if (className == "ActionFlySputteringAttack")
            {
                return new ActionFlySputteringAttack();
            }
            if (className == "ActionTrackAttack")
            {
                return new ActionTrackAttack();
            }
            if (className == "ActionRemoveFlySpine")
            {
                return new ActionRemoveFlySpine();
            }
            if (className == "ActionPromptTargetPosEffect")
            {
                return new ActionPromptTargetPosEffect();
            }
            if (className == "ActionRotateSplitAttack")
            {
                return new ActionRotateSplitAttack();
            }
            if (className == "ActionLockAroundFlyAttack")
            {
                return new ActionLockAroundFlyAttack();
            }
            if (className == "ActionGridAroundAttack")
            {
                return new ActionGridAroundAttack();
            }
            if (className == "ActionMultistepAttack")
            {
                return new ActionMultistepAttack();
            }
            if (className == "ActionBossSummonUnit")
            {
                return new ActionBossSummonUnit();
            }
            // Null tells CreateBNode to try the reflection path.
            return null;
        }
    }
}
