/*
 * Frees memory in stages: it collects Lua garbage, unloads unused assets through AssetManager,
 * then waits for Unity's unused-asset unload before a final GC collect.
 */
using System.Collections;
using UnityEngine;

namespace Game.Bussiness
{
    public class UnloadBehaviour : MonoBehaviour
    {
        public void StartUnload()
        {
            AssetUnloadManager.Instance.CollectLua();
            Game.Asset.AssetManager.UnloadUnusedAssets(false);
            StartCoroutine(AsyncUnloadUnusedAssets());
        }
		
        private IEnumerator AsyncUnloadUnusedAssets()
        {
            var asyncOp = Resources.UnloadUnusedAssets();
            // Polled once per frame until Unity finishes.
            while (!asyncOp.isDone)
            {
                yield return null;
            }
            AssetUnloadManager.Instance.GCCollect();
        }
    }
}
