/*
 * Holds sprites in a dictionary keyed by two strings; the constructor stores each new object in
 * the static Instance, so the last one built replaces it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Game.Logic;
using Game.Bussiness;

namespace Game.Bussiness
{
    public class SpriteIconManager
    {
        public static SpriteIconManager Instance;

        public Dictionary<string, Dictionary<string, Sprite>> dictSprite = new Dictionary<string, Dictionary<string, Sprite>>();
        public SpriteIconManager()
        {
            Instance = this;
        }
    }
}
