/*
 * Plain data record with no behaviour, holding a grid, an entry direction, a scene node, a pose
 * and its load result, a battle entity and event ids.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class ReadyPlaceElement
    {
        public int id;
        public int grid;
        public BattleDefine.EnterDir dir;
        public GameObject node;
        public NpcTpose tpose;
        public TposeResult loadResult;
        public bool dontPool;
        public BattleBaseEntity entity;
        public int noticeEventId;
        public int eventId;
        public int groupIndex;
    }
}
