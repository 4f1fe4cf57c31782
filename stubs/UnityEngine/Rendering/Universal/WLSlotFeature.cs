// Stand-in for the game's URP slot-machine feature: for each slot it renders the named camera into the
// slot's temp render texture (WLRendererUtils.GetTempRt) and draws it with the given material. Nothing is
// drawn here; the settings are held.
using System.Collections.Generic;

namespace UnityEngine.Rendering.Universal
{
    public class WLSlotFeature : ScriptableRendererFeature
    {
        public class SlotSetting
        {
            public int slotId;
            public string cameraName;
            public Material material;
            public int index;
        }

        static WLSlotFeature s_Instance;

        public static WLSlotFeature Instance
        {
            get { return s_Instance ?? (s_Instance = CreateInstance<WLSlotFeature>()); }
        }

        public readonly Dictionary<int, SlotSetting> settings = new Dictionary<int, SlotSetting>();

        public void InitSetting(int slotId, string cameraName, Material material, int index)
        {
            settings[slotId] = new SlotSetting { slotId = slotId, cameraName = cameraName, material = material, index = index };
        }
    }
}
