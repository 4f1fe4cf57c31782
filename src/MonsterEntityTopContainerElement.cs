/*
 * Caches references to the child nodes of one monster's overhead display: health, shield and
 * background bars, the description, the buff layer text and the merge node. Reset nulls them all
 * without destroying the objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterEntityTopContainerElement
{
    public GameObject gameObject;
    public Transform transform;
    public Transform hpRoot;//大号血条根节点
    public Transform transNormalHp;//普通血条容器
    public Transform transNormalShield;//普通护盾容器
    public Transform transNormalBg;//普通背景节点
    public Transform normalHpNode;//普通血条节点
    public Transform desc;//描述节点
    public Transform lblBuffOverlay;//buff叠加层数文本
    public Transform mergeCountNode;//合并节点

    public void Reset()
    {
        this.gameObject = null;
        this.transform = null;
        this.hpRoot = null;
        this.transNormalHp = null;
        this.transNormalShield = null;
        this.transNormalBg = null;
        this.normalHpNode = null;
        this.desc = null;
        this.lblBuffOverlay = null;
        this.mergeCountNode = null;
    }
}
