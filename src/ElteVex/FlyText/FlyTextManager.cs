/*
 * MonoBehaviour front end that hands each fly text to a FlyTextManagerImpl, forwards LateUpdate to
 * the impls and tears them down on destroy or ClearManagers. Impls are created on demand, up to
 * MAX_MGR_COUNT of them, copying this component's cameras, font, material and settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextManager : MonoBehaviour
    {
        public Camera mainCamera; //主相机
        public Camera uiCamera; //UI照相机
        public List<FlyTextSetting> hudSettings; //动画设置

        public Material material;
        public Font font;
        Vector3 offset = Vector3.zero;

        List<FlyTextManagerImpl> _mgrs = new List<FlyTextManagerImpl>(MAX_MGR_COUNT);
        const int MAX_MGR_COUNT = 1;

        public void AddFlyText(string value, Vector3 targetPos, Vector3 offset, Vector3 moveDir, float duration, float scale = 1.0f, int animIndex = 0)
        {         
            foreach (var i in _mgrs)
            {
                // An impl returns false only when its mesh has no free entry slot, so the next
                // impl is tried.
                if (i.AddFlyText(value, targetPos, offset,  moveDir, duration, scale, animIndex))
                {
                    return;
                }
            }

            // With the limit reached (one impl) and every impl full, the text is dropped.
            if (_mgrs.Count >= MAX_MGR_COUNT) return;

            var newMgr = new FlyTextManagerImpl();
            newMgr.material = material;
            newMgr.mainCamera = mainCamera;
            newMgr.uiCamera = uiCamera;
            newMgr.transform = this.transform;
            newMgr.font = font;
            newMgr.hudSettings = hudSettings;
            newMgr.AddFlyText(value, targetPos, offset, moveDir, duration, scale, animIndex);
            _mgrs.Add(newMgr);
        }

        void LateUpdate()
        {
            foreach (var i in _mgrs)
            {
                i.LateUpdate();
            }
        }

        void OnDestroy()
        {
            foreach (var i in _mgrs)
            {
                i.OnDestroy();
            }

            _mgrs.Clear();
        }

        public void ClearManagers()
        {
            foreach (var i in _mgrs)
            {
                i.OnDestroy();
            }
            _mgrs.Clear();
        }
    }

}
