/*
 * Carries one attribute-list row's data: an entity, a passive or a buff.
 */
using UnityEngine;
using Game.Bussiness;
using Game.Logic;

namespace Game.Bussiness{
    public class MonsterAttrItemData
    {
        public BattleNpcEntity entity;
        public Passive passive;
        public BuffBase buff;
    }
}
