/*
 * Owns at most one FlyTextMesh at a time: GetFlyTextMesh creates it on the first call and
 * afterwards returns it, ignoring any new arguments. ForceUpdate and UpdateRender forward to it
 * only if it exists, and Release frees it and clears the field so the next request builds a fresh
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElteVex.FlyText
{
    public class FlyTextRender
    {
        public FlyTextMesh hudMesh;

        public FlyTextMesh GetFlyTextMesh(List<FlyTextSetting> setting, Transform parent, Font font)
        {
            return hudMesh ?? (hudMesh = new FlyTextMesh(setting, parent, font));
        }

        public void ForceUpdate(List<FlyTextSetting> settings, FlyTextManagerImpl hudManager)
        {
            if (hudMesh != null)
            {
                hudMesh.ForceUpdate(settings, hudManager);
            }
        }


        public void UpdateRender(FlyTextEntry node)
        {
            if (hudMesh != null)
            {
                hudMesh.UpdateMesh(node);
            }
        }

        public void Release()
        {
            if (hudMesh != null)
            {
                hudMesh.Release();
            }

            hudMesh = null;
        }
    }
}
