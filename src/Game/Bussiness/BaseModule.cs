/*
 * Gives game modules a lazily resolved link to a Facade, plus many typed NotifyEvent overloads
 * that forward events through it. A subclass sets a short module name with SetModuleName. The
 * first call that needs the facade builds the type name Game.Bussiness.<name>Facade, finds it by
 * reflection and caches the instance returned by Facade.GetFacade in the module field. Every
 * NotifyEvent overload resolves the facade first and silently drops the event when none is found;
 * otherwise it passes the same arguments to the matching Facade.NotifyEvent. Deletion clears the
 * cached reference, so nothing here keeps the facade reachable.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine.EventSystems;
namespace Game.Bussiness
{
    /// <summary>
    /// Extends BaseClass and adds to its __delete teardown.
    /// </summary>
    public class BaseModule : BaseClass
    {
        /// <summary>
        /// Cached facade. It stays null until GetModule resolves it or a subclass assigns it
        /// directly, as Proxy does, and DeleteModelRef resets it to null.
        /// </summary>
        protected Facade module;
        /// <summary>
        /// Short name used to build the facade type name. For example, "Battle" leads GetModule to
        /// look up Game.Bussiness.BattleFacade.
        /// </summary>
        protected string moduleName;
        public string name;
        protected System.Type clazzType;

        public BaseModule()
        {
            // GetType returns the most derived runtime type, so an instance of a subclass named X
            // gets name "X", not "BaseModule".
            name = GetType().Name;
        }

        protected  override void __delete()
        {
            // Drops the facade reference before the base teardown runs.
            DeleteModelRef();
            base.__delete();
        }

        public virtual Facade GetModule()
        {
            // Once the facade is cached, this returns at once without any reflection.
            if (this.module != null)
            {
                return this.module;
            }

            // Type.GetType, given a namespace-qualified name without an assembly name, searches
            // only the calling assembly and the core library, so the facade class must be found
            // there under exactly this name. A null moduleName concatenates as an empty string.
            Type _module = Type.GetType("Game.Bussiness." + this.moduleName + "Facade");
            // A failed lookup is not cached, so each later call repeats the reflection until a
            // matching type exists.
            if (_module == null)
            {
                return null;
            }

            // Storing the instance makes every later call take the early return above.
            this.module = Facade.GetFacade(_module);
            return this.module;
        }

        protected void SetModuleName(string name)
        {
            // The name is checked against ModuleDefine.Dict only when DebugUtils.IS_DEBUG is set,
            // and an unknown name is only logged: it is still stored below.
            if (DebugUtils.IS_DEBUG)
            {
                if(!ModuleDefine.Dict.ContainsKey(name))
                {
                    PrintUtils.LogErrorFormat("使用了未定义的模块名称[{0}],请查看ModuleDefine", name);
                }
            }
            // The parameter shadows the public name field, which stays unchanged. Changing
            // moduleName does not clear an already cached facade, so GetModule keeps returning the
            // old one until DeleteModelRef runs.
            this.moduleName = name;
        }

        public string GetModuleName()
        {
            // Called only to populate the cache. The stored name is returned whether or not a
            // facade was found.
            GetModule();
            return this.moduleName;
        }

        public void GetModuleClass()
        {
            // Only warms the facade cache and discards the result.
            GetModule();
        }

        public void DeleteModelRef()
        {
            if (module == null)
            {
                return;
            }
            // After this, the next GetModule call resolves the facade again from moduleName rather
            // than restoring any facade that was assigned directly.
            this.module = null;
        }

        //-------------------模块函数封装调用-----------------------------------
		public void NotifyEvent(string eventName)
        {GetModule();
// Every overload below follows this same pattern: resolve, return quietly when no facade exists,
// then forward eventName and the arguments unchanged and in the same order.
if(module == null) {return;
}
module.NotifyEvent(eventName);}
/// <summary>
/// A byte or short argument widens to this int overload and a long binds to the next one. A float
/// alone has no overload of its own, so it is boxed into the object overload.
/// </summary>
public void NotifyEvent(string eventName , int arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , long arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , bool arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , string arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , Vector3Cls arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
/// <summary>
/// A bare null second argument matches several reference-type overloads, such as string, LuaTable
/// and object, so the call is ambiguous until the caller casts it.
/// </summary>
public void NotifyEvent(string eventName , LuaTable arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , BattleNpcEntity arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
/// <summary>
/// Catch-all for any single argument without a more specific overload. The facade receives it typed
/// as object.
/// </summary>
public void NotifyEvent(string eventName , object arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , Vector3 arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , BaseEventData arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , List<int> arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , Dictionary<string, object> arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , FlyRampartSkillData arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , LuaDirection arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , Dictionary<string, bool> arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , Dictionary<float, string> arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
public void NotifyEvent(string eventName , BattleConfirmData arg1)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1);}
/// <summary>
/// Multi-argument overloads exist only for the type combinations listed. Other calls compile only
/// when implicit conversions reach one of them; for example, an int followed by a float lands on
/// the float, float overload.
/// </summary>
public void NotifyEvent(string eventName , Vector3 arg1,int arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , Vector3 arg1,Action<object> arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , int arg1,List<TextValueItem> arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , int arg1,int arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , float arg1,float arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , bool arg1,object arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , bool arg1,long arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , RangeInfo arg1,int arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , Transform arg1,int arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , int arg1,RogueTipsItem arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , BattleMiniCoinItem arg1,int arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , int arg1,Vector3 arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
public void NotifyEvent(string eventName , float arg1,string arg2)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2);}
/// <summary>
/// Three-argument forms follow. Overloads are matched on all argument types together, so the int,
/// int, int form and the int, int, bool form never compete.
/// </summary>
public void NotifyEvent(string eventName , int arg1,int arg2,int arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , int arg1,int arg2,bool arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , BattleHeroEntity arg1,int arg2,int arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , int arg1,int arg2,PointerEventData arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , string arg1,int arg2,Vector3 arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , Vector2 arg1,Vector2 arg2,int arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , BaseEventData arg1,int arg2,int arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , BattleLotteryInfo arg1,List<BigLotteryRogueElement> arg2,List<BigLotteryCategroyElement> arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
public void NotifyEvent(string eventName , int arg1,Vector3 arg2,bool arg3)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3);}
/// <summary>
/// Four-argument forms. Enum parameters such as BattleDefine.UseRogueType need a value of that enum
/// type, because an int does not convert to an enum implicitly.
/// </summary>
public void NotifyEvent(string eventName , int arg1,int arg2,int arg3,int arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , bool arg1,float arg2,int arg3,int arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , int arg1,int arg2,BattleDefine.UseRogueType arg3,bool arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , string arg1,float arg2,string arg3,float arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , Vector3 arg1,int arg2,float arg3,bool arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , Vector2 arg1,int arg2,float arg3,string arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , int arg1,Vector3 arg2,bool arg3,int arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
public void NotifyEvent(string eventName , int arg1,string arg2,int arg3,int arg4)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4);}
/// <summary>
/// Five-argument forms. The List&lt;RoguePoolElement&gt; argument is forwarded as the same
/// reference, not copied here.
/// </summary>
public void NotifyEvent(string eventName , List<RoguePoolElement> arg1,bool arg2,int arg3,bool arg4,string arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
public void NotifyEvent(string eventName , int arg1,string arg2,int arg3,int arg4,bool arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
public void NotifyEvent(string eventName , Vector3 arg1,int arg2,float arg3,bool arg4,string arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
public void NotifyEvent(string eventName , BattleDefine.AtkPreviewType arg1,BattleHeroEntity arg2,int arg3,int arg4,int arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
public void NotifyEvent(string eventName , bool arg1,int arg2,int arg3,int arg4,int arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
public void NotifyEvent(string eventName , bool arg1,float arg2,int arg3,int arg4,int arg5)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5);}
/// <summary>
/// Widest overload, with seven arguments passed through in the same order to the facade's matching
/// overload.
/// </summary>
public void NotifyEvent(string eventName , BattleDefine.FlyingText arg1,BattleBaseEntity arg2,BattleDefine.FlyingTextScale arg3,long arg4,int arg5,BattleDefine.DmgShow arg6,int arg7)
        {GetModule();
if(module == null) {return;
}
module.NotifyEvent(eventName,arg1,arg2,arg3,arg4,arg5,arg6,arg7);}
		//-------------------模块函数封装调用-----------------------------------
        public virtual void OnInitComplete()
        {

        }
    }
}
