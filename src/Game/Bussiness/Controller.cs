/*
 * Abstract base for controllers, built with a Facade that it stores in the inherited module field;
 * subclasses supply initialize and Lua reload handlers.
 */
namespace Game.Bussiness
{
    public abstract class Controller : BaseModule
    {

        public abstract void OnLuaReload();

        public abstract void OnInitialize();

        public Controller(Facade facade)
        {
            module = facade;
        }

        //初始化
        public virtual void ResetData()
        {

        }

        //清理
        public virtual void OnClear()
        {

        }
    }
}
