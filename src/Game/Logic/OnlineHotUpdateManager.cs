/*
 * Shared entry point for the online hot update flow. It stores SDK login parameters, opens,
 * updates and closes a HotUpdateView, and on StartHotUpdate tears the running game down and starts
 * it again. The public cleanup flags choose which extra tween and asset cleanups that teardown
 * runs.
 */
using Game.Asset;
using Game.Bussiness;
using LuaInterface;
using UnityEngine;

namespace Game.Logic
{
    [CustomLuaClass]
    public class OnlineHotUpdateManager
    {
        public static OnlineHotUpdateManager Instance = new OnlineHotUpdateManager();

        GameContext ctx = GameContext.GetInstance();

        private HotUpdateView view;
        
        public string uid = "";

        public string guid = "";

        public string token = "";

        public string timestamp = "";

        public string env = "";

        public string extension = "";

        public bool isForceZeroReferenced = false;

        public bool isForceCleanZeroReferenced = false;

        public bool isUnloadUnusedAssets = false;

        public bool isForceCleanTween = false;

        public void SaveSdkParams(string uid, string guid, string token, string timestamp, string env, string extension)
        {
            this.uid = uid;
            this.guid = guid;
            this.token = token;
            this.timestamp = timestamp;
            this.env = env;
            this.extension = extension;
        }

        #region hotupdate
        public void ShowHotUpdateView()
        {
            Debug.Log("ShowHotUpdateView");
            // A new view is created and shown on every call; CloseHotUpdateView closes only the
            // one most recently created.
            view = new HotUpdateView();
            view.Show();
        }

        public void CloseHotUpdateView()
        {
            Debug.Log("CloseHotUpdateView");
            if (view != null)
            {
                view.Close();
                view = null;
            }
        }

        public void SetHotUpdateProgress(string text, float percent)
        {
            // Progress sent with no view open is ignored.
            if (view != null) view.Progress(text, percent);
        }

        public void StartHotUpdate()
        {
            // Teardown is deferred to the next frame instead of running inside the caller's
            // current call stack.
            ctx.InvokeNextFrame(OnPrepare);
        }
        #endregion
        
        private void OnPrepare()
        {
            var go = GameObject.Find("GameStart");
            if (go != null)
            {
                // Clear is called before the object is destroyed, so the GameStart component can
                // release what it holds.
                go.transform.GetComponent<GameStart>().Clear();
                CustomUnityUtils.DestroyImmediate(go);
            }
            // The Lua side is destroyed before the pools and containers are emptied.
            LuaSvrManager.GetInstance().Destroy();
            FastEmptyPool.Instance.ClearAll();
            HeroEntityTopContainer.ClearAll();
            MonsterEntityTopContainer.ClearAll();
            AnimationManager.ClearAll();
            PoolManager.Instance.Clean();
            // These optional cleanups run only when the matching flag was set before
            // StartHotUpdate.
            if (isForceCleanTween)
            {
                LeanTween.cancelAll();
                LeanTween.clear();
            }
            if (isForceCleanZeroReferenced)
            {
                AssetPool.ForceCleanZeroReferenced();
            }
            if (isForceZeroReferenced)
            {
                AssetPool.ForceZeroReferenced();
            }
            if (isUnloadUnusedAssets)
            {
                AssetManager.UnloadUnusedAssets(true);
            }

            // Activate does its work only on its first call, so screen sizes are not read again
            // here.
            CSModuleManager.Instance.Activate();
            //goto startup
            ctx.ReInitialize();
        }
    }

}
