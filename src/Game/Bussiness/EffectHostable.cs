/*
 * Base for hostable effects: an id key plus a setter for a two-int completion callback.
 */
using System;

namespace Game.Bussiness
{
    public abstract class EffectHostable : BaseClass
    {
        public int id;

        public abstract void SetComplete(Action<int, int> callback);
    }
}
