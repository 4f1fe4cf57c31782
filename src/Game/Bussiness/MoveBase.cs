/*
 * Base for movers driven by per-update calls. Create picks LineMove or ParabolaMove by type, binds
 * the entity and parameters, marks the mover running and calls OnAwake. Update then forwards to
 * OnUpdate only while running, and MoveComplete stops the mover, then invokes and clears
 * onComplete.
 */
using UnityEngine;

namespace Game.Bussiness
{
//移动基类
public class MoveBase : BaseClass
{
    public MoveBase() : base()
    {
        OnLuaReload();
    }

    protected virtual void OnLuaReload()
    {
        // The level proxy is static and shared by all movers; it is fetched only while still null.
        battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
    }

    protected bool running = false;
    protected bool done = false;

    public BattleBaseEntity bindEntity;
    public MoveBaseCreateParam param;
    public System.Action<BattleBaseEntity> onComplete;

    protected static BattleLevelProxy battleLevelProxy;
    public void Update(int delta)
    {
        if (!running)
            return;
        OnUpdate(delta);
    }

    public void MoveComplete()
    {
        running = false;
        if (onComplete != null)
        {
            onComplete(bindEntity);
            onComplete = null;
            done = true;
        }
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnUpdate(int delta)
    {
    }

    public static MoveBase Create(MoveBaseType moveType, BattleBaseEntity bindEntity, MoveBaseCreateParam param)
    {
        MoveBase moveBase = null;
        if (moveType == MoveBaseType.line)
            moveBase = new LineMove();
        else if (moveType == MoveBaseType.parabola)
            moveBase = new ParabolaMove();
        AssertExUtils.IsNotNull(moveBase, "未知的移动类型[{0}]", moveType);
        moveBase.bindEntity = bindEntity;
        moveBase.param = param;
        moveBase.running = true;
        // OnAwake runs after param is set because subclasses read param there.
        moveBase.OnAwake();
        return moveBase;
    }
}
} // namespace Game.Bussiness
