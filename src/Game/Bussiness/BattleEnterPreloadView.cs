using System;

namespace Game.Bussiness
{
    /// <summary>
    /// The loading screen of entering a battle, made when the battle canvas is set up. The enter
    /// flow reports its progress here; once it reaches 100 the screen has shown in full and the
    /// callback set with it runs once.
    /// </summary>
    public class BattleEnterPreloadView
    {
        public int progress;
        private Action afterShowCallBack;

        public void SetAfterShowCallBack(Action callBack, int progress)
        {
            this.afterShowCallBack = callBack;
            this.progress = progress;
            if (progress >= 100 && afterShowCallBack != null)
            {
                Action callback = afterShowCallBack;
                afterShowCallBack = null;
                callback();
            }
        }
    }
}
