/*
 * Holds a scene asset's id, object, lightmap record, custom light and time.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleSceneElement
    {
        public int assetId;
        public GameObject gameObject;
        public LightMapRecord lightMapRecord;
        public GameObject customLight;
        public long time;
    }
}
