/*
 * Base class for UI views. It loads a view's prefab and any extra assets in one batch, builds the
 * GameObject, and runs a fixed lifecycle of create, show, repeat-show, hide and destroy hooks that
 * subclasses override. Show either reuses an existing GameObject through ShowObject or starts
 * LoadAsset, whose callback AssetLoaded takes the prefab from the loader and calls ShowObject
 * again. The isLoadHide and isCreateCache flags let Hide and CreateCache act while a load is still
 * running, and each stage is repeated on the BaseViewExtend children made by CreateViewExtend.
 * Event bindings are kept in three lists: hiding drops the per-show ones, Destroy drops the
 * lasting ones, and final deletion drops the before-events.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Logic;
using Game.BussinessData;
namespace Game.Bussiness
{
	/// <summary>
	/// Before the first Show, a subclass must set a view type in OnSetViewType and an asset path
	/// through SetAsset; GetModule and __baseLoadAsset assert on both.
	/// </summary>
	public abstract class BaseView : BaseModule
	{
		/// <summary>
		/// Root of the view's UI hierarchy. It is null until AssetLoaded or SetObject assigns it,
		/// and ShowObject and IsLoaded test it to tell a built view from an unbuilt one.
		/// </summary>
		public GameObject gameObject;
		/// <summary>
		/// The RectTransform of gameObject; all Find lookups, parenting, positioning and activation
		/// go through it.
		/// </summary>
		public RectTransform transform;
		public int poolFrameCount;
		/// <summary>
		/// Set by SetViewType from OnSetViewType in the constructor. GetModule asserts it is not
		/// None and gives Control views no module.
		/// </summary>
		private UIDefine.ViewType viewType;
		/// <summary>
		/// True until the first-show pass runs, and set back to true by each hide, so the next Show
		/// runs the full first-show hooks again.
		/// </summary>
		private bool isFirstShow = true;
		/// <summary>
		/// Set by CreateCache so the load builds the view and runs its creation hooks but leaves it
		/// hidden. A manual Show or the end of ShowObject clears it.
		/// </summary>
		private bool isCreateCache;
		/// <summary>
		/// Extensions created by CreateViewExtend; every lifecycle stage of this view is repeated
		/// on each element in list order.
		/// </summary>
		private List<BaseViewExtend> extendViewList; 
		/// <summary>
		/// Extra assets queued by AddObjectAsset, plus the main prefab that MergeAsset appends, all
		/// handed to one AssetBatchLoader.
		/// </summary>
		private List<AssetBatchElement> assetList;
		/// <summary>
		/// Guards firstCreate, so creation hooks, parenting, screen adaptation and the debug timer
		/// run once per view.
		/// </summary>
		private bool isFirstCreate = true;
		/// <summary>
		/// Set when Hide arrives while assets are still loading. The pending load then ends hidden,
		/// unless a Show clears the flag first.
		/// </summary>
		private bool isLoadHide;
		/// <summary>
		/// Set by Destroy. __delete refuses to run until it is true, and a second Destroy returns
		/// at once.
		/// </summary>
		private bool isDelete;
		private bool isDynamicEffectPlayed; 
		protected string assetPath;
		/// <summary>
		/// Set by each SetParent overload and cleared by RefreshParent, so reparenting happens
		/// once, on the next create or first show.
		/// </summary>
		private bool isRefreshParent;
		/// <summary>
		/// True while Hide is closing the view, so a nested Hide during the close returns early.
		/// </summary>
		private bool isHideing;
		/// <summary>
		/// True from a first show until the next hide; Hide does nothing while it is false.
		/// </summary>
		protected bool active;
		/// <summary>
		/// Target parent applied by RefreshParent. A null parent leaves the view where it is in the
		/// hierarchy.
		/// </summary>
		public Transform parent;
		/// <summary>
		/// Local position applied by RefreshParent after any reparenting, even when no parent is
		/// set.
		/// </summary>
		public float x, y, z;
		public bool attach;
		/// <summary>
		/// Created on the first SetSprite call and emptied in __delete through RemoveSprite(null).
		/// </summary>
		private BaseIconLoader baseIconLoader;
		/// <summary>
		/// Exists only from the start of a batch load until AssetLoaded or __delete deletes it.
		/// LoadAsseting reads its isLoading flag, and GetObject pops loaded assets from it.
		/// </summary>
		private AssetBatchLoader assetLoader;
		/// <summary>
		/// Starts as hide in the constructor and is replaced by SetActiveType.
		/// </summary>
		private UIDefine.ActiveType activeType;
		/// <summary>
		/// Timer started by DebugDestroy when DebugUtils.IS_DEBUG is set, and stopped in __delete.
		/// </summary>
		private TimerAction debugTimer;
		/// <summary>
		/// Construction stack, captured only when DebugUtils.SAVE_DEBUG_STACK is set and printed by
		/// CheckDebug.
		/// </summary>
		private System.Diagnostics.StackTrace debug;
		/// <summary>
		/// Argument of the latest Show call, passed to OnShow of this view and of each extension on
		/// every first show.
		/// </summary>
		protected object args;
		/// <summary>
		/// Key under which checkPushPool puts this view into the base_view pool; a null or empty
		/// key means the view is not pooled.
		/// </summary>
		private string poolKey;
        public bool IsGuideView;
        /// <summary>
        /// Events bound through BindEvent, normally from OnBindEvent on each first show.
        /// removeEvent unbinds them on every hide.
        /// </summary>
        private List<BaseViewEventElement> events;
		/// <summary>
		/// Events bound through BindLastingEvent, normally from OnBindLastingEvent at creation.
		/// They survive hides and are removed only by Destroy.
		/// </summary>
		private List<BaseViewEventElement> lastingEvents;
		/// <summary>
		/// Unbound in __delete by removeBeforeEvent, after Destroy has already dropped the other
		/// two lists.
		/// </summary>
		private List<BaseViewEventElement> beforeEvents;
		/// <summary>
		/// Optional effect that the dynamic effect helpers play, exit and delete.
		/// </summary>
		private DynamicEffectBase dynamicEffect;
        public bool cache;
        public bool isReshow;
        /// <summary>
        /// Set by SetAdaptMode; IsInAdaptMode compares it with limit.
        /// </summary>
        public UIDefine.AdaptMode adaptMode;
		/// <summary>
		/// Static, so all views share one value. OnLuaReload fills it on the first construction,
		/// and later constructions find it already set.
		/// </summary>
		protected static BattleProxy battleProxy = null; 

		#region Method
		/// <summary>
		/// Runs the setup hooks in a fixed order: OnLuaReload, then OnSetViewType so the type is
		/// known before GetModuleClass, then OnBindBeforeEvent last. These are virtual calls from
		/// the base constructor, so overrides run before the subclass constructor body and must not
		/// rely on state set there.
		/// </summary>
		public BaseView()
		{
			this.OnLuaReload();
			this.OnSetViewType();
			this.GetModuleClass();
			this.OnBindBeforeEvent();
			// A new view starts with the hide active type until SetActiveType changes it.
			activeType = UIDefine.ActiveType.hide;
			// The stack is kept so CheckDebug can report where a view was created if its
			// GameObject disappears while the view is still alive.
			if (DebugUtils.SAVE_DEBUG_STACK)
			{
				debug = DebugUtils.GetStackTrace();
			}
		}
		//析构
		protected override void __delete()
		{
			// Only Destroy sets isDelete before DeleteMe reaches here. A direct delete logs an
			// error and returns, leaving the GameObject, loader, icons and events in place.
			if (!isDelete)
			{
				PrintUtils.LogError("base_view对象禁止直接调用Delete方法! ==> 改用(Destroy)");
				return;
			}

			// Releases everything the view owns: the GameObject, any batch loader still alive,
			// every sprite loaded through SetSprite, the before-events, the dynamic effect and the
			// debug timer. The base teardown runs last.
			if (!BaseUtils.IsNull(gameObject))
			{
				UnityEngine.Object.Destroy(gameObject);
			}

			DeleteAssetLoader();
			// Passing null makes RemoveSprite return every icon loader rather than the one for a
			// single image.
			this.RemoveSprite(null);
			this.removeBeforeEvent();
			this.gameObject = null;
			this.baseIconLoader = null;
			this.DestroyDynamicEffect();
			this.StopDebugDestroy();
			base.__delete();
		}

		/// <summary>
		/// Overrides call SetViewType here. This runs from the constructor, before the module is
		/// looked up.
		/// </summary>
		protected abstract void OnSetViewType();

		/// <summary>
		/// Called on every first show, right after OnBindEvent, with the args from the latest Show
		/// call.
		/// </summary>
		protected abstract void OnShow(object args = null);

		/// <summary>
		/// The null check means only the first view constructed fetches the proxy; every later view
		/// reuses the shared value.
		/// </summary>
		protected virtual void OnLuaReload()
		{
			if (battleProxy == null) battleProxy = Facade.GetProxy<BattleProxy>(); 
		}

		/// <summary>
		/// Finds the module Facade by name and caches it in module. The type name is built as
		/// Game.Bussiness plus moduleName plus Facade, so a moduleName of Bag looks up
		/// Game.Bussiness.BagFacade. An unknown name returns null without caching, so each later
		/// call repeats the lookup.
		/// </summary>
		public override Facade GetModule()
		{
			if (module != null)
			{
				return module;
			}

			//判断类型
			AssertExUtils.IsTrue(this.viewType != UIDefine.ViewType.None,
				"View/Window[{0}]请在__init方法里调用SetViewType方法", this.name);

			// Control views return null before the module-name assertion, so they need no
			// SetModuleName call.
			if (this.viewType == UIDefine.ViewType.Control)
			{
				return null;
			}

			AssertExUtils.IsTrue(!string.IsNullOrEmpty(this.moduleName), "[{0}]请在View或Window的__init方法里手动调用SetModuleName方法", this.name);

			// Type.GetType with a namespace-qualified name and no assembly name searches only the
			// calling assembly and the core library.
			System.Type type = System.Type.GetType("Game.Bussiness." + this.moduleName + "Facade");

			if (type == null)
			{
				return null;
			}

			this.module = Facade.GetFacade(type);
			
			return module;
		}

		#region 功能：调测
		/// <summary>
		/// 调试
		/// </summary>
		private void DebugDestroy()
		{
			// Does nothing unless DebugUtils.IS_DEBUG is set; firstCreate starts it once per view.
			if (!DebugUtils.IS_DEBUG)
			{
				return;
			}
			// The timer calls CheckDebug from TimerManager until StopDebugDestroy removes it in
			// __delete.
			debugTimer = TimerManager.Instance.AddTimer(0, 3f, CheckDebug);
		}
		/// <summary>
		/// 检测debug
		/// </summary>
		private void CheckDebug(object args)
		{
			// A GameObject that is gone while the view has not been deleted means the UI was
			// destroyed without Hide or Destroy. The saved creation stack identifies which view it
			// was.
			if (BaseUtils.IsNull(gameObject))
			{
				PrintUtils.LogErrorFormat("BaseView被异常删除[{0}][创建堆栈.\n{1}]", this.name, debug.ToString());
			}
		}
		/// <summary>
		/// 停止调试
		/// </summary>
		private void StopDebugDestroy()
		{
			// Returns at once when no timer was started, as happens outside debug mode.
			if (debugTimer == null)
			{
				return;
			}
			TimerManager.Instance.RemoveTimer(debugTimer);
			debugTimer = null;
		}

		#endregion

		#region Destroy之后流程

		//外部销毁接口
		public void Destroy()
		{
			// Repeated calls return here, so the teardown below runs at most once.
			if (this.isDelete)
			{
				return;
			}

			isDelete = true;
			// While a batch is loading, the hide steps and lasting-event removal are skipped. Only
			// the extensions and the class are torn down, and __delete then deletes the loader.
			if (this.LoadAsseting())
			{
				deleteClass();
				return;
			}

			// Called without checking active, so OnHide and per-show event removal run even when
			// the view is already hidden, before the lasting events are dropped.
			hideCommonHandle();

			removeLastingEvent();
			deleteClass();
		}

		/// <summary>
		/// Extensions are deleted before DeleteMe, so they go before __delete destroys the shared
		/// GameObject.
		/// </summary>
		private void deleteClass()
		{
			extendViewDelete();
			DeleteMe();
		}

		#endregion


		#region HideHandle之后流程

		/// <summary>
		/// Deletes each extension, then drops the list so later passes find no extensions.
		/// </summary>
		private void extendViewDelete()
		{
			if (extendViewList == null)
			{
				return;
			}

			foreach (var element in extendViewList)
			{
				element.DeleteMe();
			}
			// Clearing the list also keeps extendViewHide and the other passes from touching
			// deleted extensions.
			extendViewList = null;
		}

		//隐藏处理
		protected void HideHandle()
		{
			//资源没加载完成不允许触发OnHide
			if (!isLoadHide && !isCreateCache)
			{
				// Hide hooks run only for a view that was really shown. When a cache load or a
				// load hidden by Hide ends here, OnHide and event removal are skipped and the
				// object is only deactivated.
				hideCommonHandle();
			}
			// Deactivation happens in every case, including both early-hide endings of ShowObject.
			SetActive(transform, false);
			isHideing = false;
		}
		
		/// <summary>
		/// 公共隐藏处理
		/// </summary>
		private void hideCommonHandle()
		{
			// Resetting isFirstShow makes the next Show take the first-show path again, rebinding
			// events and calling OnShow.
			isFirstShow = true;
			active = false;

			// Extensions hide first, then this view's per-show events are unbound, then its own
			// OnHide runs.
			extendViewHide();
			removeEvent();
			OnHide();			
		}

		private void extendViewHide()
		{
			if (extendViewList == null)
			{
				return;
			}
			
			foreach (var element in extendViewList)
			{
				element.OnHide();
			}
		}

		#endregion

		#region Show和Hide函数
		//外部显示接口
		public virtual void Show(object args = null)
		{
			// Stored before any early return, so a load still in progress shows with these args
			// when it finishes.
			this.args = args;
			//缓存状态的视图被手动调用
			if (isCreateCache)
			{
				isCreateCache = false;				
			}

			//资源还没加载完成
			if (isLoadHide)
			{
				isLoadHide = false;
				return;
			}
			
			// A built view is shown at once. Otherwise loading starts, or continues if already
			// running, and AssetLoaded calls ShowObject when it ends.
			if (ShowObject())
			{
				return;
			}
			
			this.LoadAsset();
		}

		/// <summary>
		/// Hiding finishes synchronously through CloseComplete; isHideing is true for the whole
		/// close.
		/// </summary>
		public virtual void Hide() 
		{
			// 一定要放第一行
			this.__baseHide();
			// During a load, Hide only marks the load to end hidden, and returns.
			if (this.LoadAsseting())
			{
				isLoadHide = true;
				return;
			}
			// Hide does nothing on a view that has had no first show since the last hide, or one
			// that is already closing.
			if (!active || isHideing)
			{
				return;
			}

			isHideing = true;

			this.CloseComplete();
		}

		//关闭结束统一在Hide后调用
		private void CloseComplete()
		{
			// Clears the closing flag before HideHandle, which clears it again after deactivating.
			isHideing = false;

			HideHandle();
		}

		//显示流程
		private bool ShowObject()
		{
			// Returns false when no GameObject exists yet, so Show falls back to LoadAsset.
			// Otherwise it runs the create, first-show and repeat-show passes in that order and
			// calls __showComplete.
			if (BaseUtils.IsNull(gameObject))
			{
				return false;
			}
			firstCreate();
			firstShow();
			repeatShow();

			// At this point the load was either started by CreateCache, so firstShow was skipped,
			// or hidden by Hide, in which case firstShow has already run its hooks. Either way the
			// view is deactivated, both flags are cleared and false is returned.
			if (isLoadHide || isCreateCache)
			{
				HideHandle();
				this.isCreateCache = false;
				this.isLoadHide = false;
				return false;
			}
			
			this.__showComplete();
			return true;
		}


		private void firstCreate()
		{
			// Runs once per view. RefreshParent comes first, so the creation hooks see the final
			// parent and local position.
			if (!isFirstCreate)
			{
				return;
			}
			RefreshParent();
			createAction(this);

			extendViewFirstCreate();
			// Screen adaptation runs after the creation hooks of the view and its extensions,
			// before any first show.
			this.checkAdaptMode();
			this.DebugDestroy();
			// Cleared last, so this view and its extensions get the creation hooks exactly once.
			isFirstCreate = false;
		}

		private void extendViewFirstCreate()
		{
			if (extendViewList == null)
			{
				return;
			}

			foreach (var element in extendViewList)
			{
				createAction(element);
			}
		}

		private void createAction(BaseView view)
		{
			// Fixed creation order: base step, OnCacheObject, OnCreate, OnBindListener, then
			// OnBindLastingEvent. Later hooks can use whatever earlier ones set up.
			view.__baseCreate();
			view.OnCacheObject();
			view.OnCreate();
			view.OnBindListener();
			view.OnBindLastingEvent();
		}

		/// <summary>
		/// The same creation sequence, applied to an extension.
		/// </summary>
		private void createAction(BaseViewExtend view)
		{
			view.__baseCreate();
			view.OnCacheObject();
			view.OnCreate();
			view.OnBindListener();
			view.OnBindLastingEvent();
		}

		public bool Active()
		{
			return this.active;
		}

		private bool checkPushPool()
		{
			// A view whose batch is still loading is not pooled, and neither is one without a
			// poolKey. Otherwise it goes into the base_view pool under poolKey and true is
			// returned.
			if (!BaseUtils.IsNull(this.assetLoader) && this.assetLoader.isLoading)
			{
				return false;
			}

			if (string.IsNullOrEmpty(poolKey))
			{
				return false;
			}
			
			PoolManager.Instance.Push(PoolDefine.PoolType.base_view, poolKey, this);
			return true;
		}
		
		private void firstShow()
		{
			// Skipped when the view has already had its first show since the last hide. It is also
			// skipped during a cache load, which leaves isFirstShow true so a later real Show runs
			// this pass.
			if (!this.isFirstShow || isCreateCache)
			{
				return;
			}

			// Applies any SetParent made after creation.
			RefreshParent();
			// active is set before the hooks run, so a Hide called from OnShow goes through
			// instead of being ignored.
			active = true;
			isHideing = false;
			// The object is activated before OnShow runs.
			SetActive(transform, true);
			firstShowAction(this);

			// Extensions get their first-show hooks after this view's own.
			extendViewFirstShow();
			isFirstShow = false;
		}

		private void extendViewFirstShow()
		{
			if (extendViewList == null)
			{
				return;
			}
			
			foreach (var element in extendViewList)
			{
				firstShowAction(element);
			}
		}
		
		private void firstShowAction(BaseView view)
		{

			// OnBindEvent runs before OnShow, so every per-show handler is registered by the time
			// OnShow runs.
			view.__baseShow();
			view.OnBindEvent();
			view.OnShow(args);
		}
		
		private void firstShowAction(BaseViewExtend view)
		{
			// The same show sequence, applied to an extension with this view's args.
			view.__baseShow();
			view.OnBindEvent();
			view.OnShow(args);
		}
		
		private void repeatShow()
		{
			// The first Show clears isFirstShow inside firstShow, so OnRepeatShow also runs on
			// that same pass. A second Show without a Hide in between skips firstShow and runs
			// only OnRepeatShow.
			if (isFirstShow)
			{
				return;
			}
			OnRepeatShow();

			// Extensions repeat-show after this view.
			extendRepeatShow();
		}
		
		
		private void extendRepeatShow()
		{
			if (extendViewList == null)
			{
				return;
			}
			
			foreach (var element in extendViewList)
			{
				element.OnRepeatShow();
			}
		}
		
		//资源加载
		private void LoadAsset()
		{
			//资源已经加载过
			if (LoadAsseting())
			{
				// A call while a batch is loading returns, so Show or CreateCache during a load
				// never starts a second batch.
				return;
			}
			
			// Appends the main prefab to assetList, so the batch always contains it after this
			// call.
			__baseLoadAsset();
			
			if (assetList == null || assetList.Count <= 0)
			{
				AssetLoaded();
				return;
			}

			// The loader stays in assetLoader until AssetLoaded deletes it; LoadAsseting relies on
			// that to report the load.
			assetLoader = new AssetBatchLoader();
			assetLoader.AddListener(AssetLoaded);
			assetLoader.LoadAll(assetList);
		}

		private void __baseLoadAsset()
		{
			AssertExUtils.IsNotNull(assetPath, "UI资源路径为空，请调用SetAsset接口设置");
			this.MergeAsset();
		}
		
		//资源加载完成
		private void AssetLoaded()
		{
			//优先官方未设置的情况操作
			gameObject = gameObject == null ? GetObject(assetPath) : gameObject;
			// A GameObject supplied through SetObject is kept. Otherwise the prefab is popped from
			// the loader by its path, and either way it is renamed after the view.
			gameObject.name = this.name;
			// The cast expects a RectTransform root. The error below only logs, and the show still
			// goes ahead.
			transform = (RectTransform)gameObject.transform;
			if (transform == null)
			{
				PrintUtils.LogErrorFormat("UI对象不存在transform[{0}.{1}]", this.name, assetPath);
			}
			this.ShowObject();
			// The loader is released once the prefab has been taken, so GetObject returns null
			// from here on.
			DeleteAssetLoader();
		}

		private void DeleteAssetLoader()
		{
			// Also called from __delete, so it returns quietly when no loader exists.
			if (assetLoader == null)
			{
				return;
			}
			assetLoader.DeleteMe();
			assetLoader = null;
		}
		#endregion

		#region 关于gameObject的接口

		public RectTransform FindRectTransform(string path)
		{
			// The path is relative to the view's root transform. A missing child, or one without a
			// RectTransform, gives null.
			return transform.Find(path) as RectTransform;
		}
		
		public RectTransform FindRectTransform(Transform parent, string name)
		{
			return parent.Find(name) as RectTransform;
		}

		public Transform Find(string key)
		{
			return this.transform.Find(key);
		}

		public T Find<T>(string key) where T : UnityEngine.Object
		{
			// A missing child returns null instead of reaching GetComponent.
			Transform tr = this.transform.Find(key);
			if (tr != null)
			{
				return tr.GetComponent<T>();
			}
			return null;
		}

		public GameObject GetObject(string path)
		{
			// Assets can be popped only while the batch loader exists, that is, from the start of
			// loading until AssetLoaded finishes.
			if (assetLoader == null)
			{
				return null;
			}
			return assetLoader.Pop(path) as GameObject;
		}

		//统一名称接口
		public T GetObject<T>(string path) where T : UnityEngine.Object
		{
			if (assetLoader == null)
			{
				return null;
			}
			// Unlike the GameObject overload this uses a direct cast, so a T that does not match
			// the loaded asset throws InvalidCastException instead of returning null.
			return (T)assetLoader.Pop(path);
		}

		public void SetObject(GameObject obj, bool ignoreSetName)
		{
			// Lets a caller supply an already built object. ShowObject can then show it without
			// loading, and AssetLoaded keeps it instead of popping a prefab.
			gameObject = obj;
			if (!ignoreSetName)
			{
				gameObject.name = this.name;
			}
			
			// A root without a RectTransform gets one added, so transform is never left null here.
			transform = gameObject.transform.GetComponent<RectTransform>();
			if (transform == null)
			{
				transform = gameObject.AddComponent<RectTransform>();
			}
		}

        public void SetObject(GameObject obj)
		{
			// Renames the object after the view, as loaded prefabs are.
			SetObject(obj, false);
		}

		public void SetParent(Transform parent)
		{
			// Reparenting is deferred: RefreshParent applies it at first create or at the next
			// first show.
			isRefreshParent = true;
			this.parent = parent;
		}

		public void SetParent(GameObject parentObj)
		{
			isRefreshParent = true;
			this.parent = parentObj.transform;
		}
		
		public void SetParent(Transform parent, float x, float y, float z)
		{
			isRefreshParent = true;
			this.parent = parent;
			this.x = x;
			this.y = y;
			this.z = z;
			// Only logs when the parent has no transform; the parent and position are still
			// stored.
			if(parent && parent.transform == null){
                PrintUtils.LogErrorFormat("BaseView设置的父节点不存在transform[{0}]", this.name);
            }
		}
		
		private void RefreshParent()
		{
			if (!isRefreshParent)
			{
				return;
			}

			// Cleared before the checks, so a failed attempt is not retried until SetParent is
			// called again.
			isRefreshParent = false;
			
			// Unity's bool conversion on parent is false for null and for destroyed objects.
			if (parent)
			{
				if(BaseUtils.IsNull(parent)){
                    PrintUtils.LogErrorFormat("BaseView设置的父节点已经被删除了,但是没有调用(Hide、Destroy)函数[{0}]", this.name);
                    return;
                }
				
				// Passing false keeps the view's local position, rotation and scale instead of
				// preserving its world placement; the local position is then set below.
				transform.SetParent(parent, false);
			}	
			// Runs even with no parent, so SetParent(null, x, y, z) only moves the view. The early
			// return above for a destroyed parent skips it.
			CustomUnityUtils.SetLocalPosition(transform, x, y, z);
		}

		//图集加载使用
		public void SetSprite(Image image, string path, string name = null, bool nativeSize = false, bool encrypt = false, int maskIndex = 0)
		{
			// The icon loader is created lazily on first use and released in __delete through
			// RemoveSprite(null).
			if (baseIconLoader == null)
			{
				baseIconLoader = new BaseIconLoader();
			}
			baseIconLoader.setSprite(image, path, name, nativeSize, encrypt, maskIndex);
		}
		
		public void RemoveSprite(Image image)
		{
			if (baseIconLoader == null)
			{
				return;
			}

			// A given image returns only its own loader; null returns all of them.
			if (image != null)
			{
				baseIconLoader.pushIconLoader(image);
			}
			else
			{
				baseIconLoader.pushAllIconLoader();
			}
		}

		protected void SetActive(Transform transform, bool active)
		{
			// A missing transform, as when the view has not loaded yet, logs an error instead of
			// throwing.
			if (BaseUtils.IsNull(transform))
			{
                PrintUtils.LogErrorFormat("BaseView设置SetActive,但是不存在transform[{0}]", this.name);
                return;
			}
            ToLuaShortcut.SetActive(transform, active);
        }

		private bool LoadAsseting()
		{
			// True only while a batch loader exists and still reports isLoading. Show, Hide,
			// Destroy, CreateCache and LoadAsset branch on it.
			return !BaseUtils.IsNull(assetLoader) && assetLoader.isLoading; 
		}
		
		//资源是否加载完成
		protected bool IsLoaded()
		{
			// Becomes true once AssetLoaded or SetObject has assigned the root.
			return gameObject != null;
		}		
		#endregion

		#region 设置资源路径和等级
		//设置资源加载
		public void SetAsset(string file, AssetType type = AssetType.Prefab)
		{
			// The path can be set only once; a second call trips the assertion.
			AssertExUtils.IsTrue(assetPath == null, "禁止多次设置UI资源路径");
			assetPath = file;
		}

		public void AddObjectAsset(string file, AssetType assetType, int loadType = 1)
		{
			// The list is created on first use, and queued entries join the batch that the next
			// LoadAsset starts.
			if (assetList == null)
			{
				assetList = new List<AssetBatchElement>();
			}
			assetList.Add(new AssetBatchElement(){path = file, type = assetType, loadType = loadType});
		}

		protected void MergeAsset()
		{
			if (assetList == null)
			{
				assetList = new List<AssetBatchElement>();
			}
			// The main prefab goes after every AddObjectAsset entry, with loadType 4.
			assetList.Add(new AssetBatchElement(){path = assetPath, type = AssetType.Prefab, loadType = 4});
		}

		//设置关闭类型
		public void SetActiveType(UIDefine.ActiveType activeType)
		{
			this.activeType = activeType;
		}
		
		//设置界面类型
		public void SetViewType(UIDefine.ViewType viewType)
		{
			this.viewType = viewType;
		}
		#endregion

		#region 创建扩展类

		/// <summary>
		/// 创建Extend
		/// </summary>
		public T CreateViewExtend<T>() where T : BaseViewExtend
		{
			if (extendViewList == null)
			{
				// The list is created on first use, so views without extensions skip every
				// extension pass.
				extendViewList = new List<BaseViewExtend>();
			}
			
			// ClassUtils.CreateInstance receives this view as the single constructor argument.
			var element = ClassUtils.CreateInstance<T>(typeof(T), new object[] { this });
			// Lifecycle passes reach extensions only through this list. An extension added after
			// firstCreate never gets the creation hooks, because those run only once.
			this.extendViewList.Add(element);
			return element;
		}
		
		//创建缓存UI
		public void CreateCache()
		{
			// Does nothing while a load is running or once the object exists.
			if (this.LoadAsseting() || !BaseUtils.IsNull(this.gameObject))
			{
				return;
			}

			// The flag makes the coming ShowObject create the view and then deactivate it at once,
			// without first-show hooks.
			this.isCreateCache = true;
			this.LoadAsset();
		}
		#endregion
		
		/// <summary>
		/// 设置UI取图层最大值
		/// CAUTION：这将使该UI成为一个单独的独立画布，因为这意味着该画布将成为所有同级画布中渲染的最后一个画布
		/// </summary>
		/// <param name="canvas">目标画布</param>
		public void SetTopLayer(Canvas canvas)
		{
			// Takes the highest order layer from WindowManager, so this canvas sorts with it.
			canvas.sortingOrder = WindowManager.Instance.GetMaxOrderLayer();
		}
		#endregion

		#region 事件管理
		/// <summary>
		/// Every BindEvent overload uses the handler's method name as the event name, so the
		/// handler must be a method named after the event it listens to. The module must already be
		/// resolved, or the assertion fails.
		/// </summary>
		public void BindEvent(Action handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			// The same delegate is also recorded in events, so removeEvent can unbind exactly this
			// handler on hide.
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			// paramCount stays 0 for the parameterless shape; the typed overloads store their
			// argument count.
			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler});
		}
		/// <summary>
		/// Same steps for a one-argument handler, recorded with paramCount 1; the overloads below
		/// repeat this pattern for other argument types.
		/// </summary>
		public void BindEvent(Action<int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<long> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<string> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<Vector3Cls> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<LuaTable> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 1});
		}		
		public void BindEvent(Action<BattleNpcEntity> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}		
		public void BindEvent(Action<object> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<Vector3> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<BaseEventData> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent(Action<List<int>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		
		public void BindEvent(Action<Dictionary<string, object>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		
		public void BindEvent(Action<FlyRampartSkillData> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		
		public void BindEvent(Action<LuaDirection> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		/// <summary>
		/// Two-argument handlers are recorded with paramCount 2.
		/// </summary>
		public void BindEvent(Action<Vector3, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		
		public void BindEvent(Action<Vector3, Action<object>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<int, List<TextValueItem>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<float, float> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<bool, object> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<bool, long> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<RangeInfo, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<Transform, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<int, RogueTipsItem> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<BattleMiniCoinItem, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<int, Vector3> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent(Action<float, string> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		/// <summary>
		/// Three-argument handlers are recorded with paramCount 3.
		/// </summary>
		public void BindEvent(Action<int, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}
		public void BindEvent(Action<int, int, bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}
		public void BindEvent(Action<BattleHeroEntity, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		public void BindEvent(Action<int, int, PointerEventData> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		public void BindEvent(Action<string, int, Vector3> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		public void BindEvent(Action<Vector2, Vector2, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		public void BindEvent(Action<BaseEventData, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		public void BindEvent(Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}		
		/// <summary>
		/// Four-argument handlers are recorded with paramCount 4.
		/// </summary>
		public void BindEvent(Action<int, int, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent(Action<bool, float, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent(Action<int, int, BattleDefine.UseRogueType, bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}		
		public void BindEvent(Action<string, float, string, float> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent(Action<Vector3, int, float, bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}		
		public void BindEvent(Action<Vector2, int, float, string> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}		
		public void BindEvent(Action<int, Vector3, bool, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent(Action<int, Vector3, bool, int, bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent(Action<int, string, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}		
		/// <summary>
		/// Five-argument handlers are recorded with paramCount 5.
		/// </summary>
		public void BindEvent(Action<List<RoguePoolElement>, bool, int, bool, string> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}
		public void BindEvent(Action<bool, float, int, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}
		public void BindEvent(Action<Vector3, int, float, bool, string> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}		
		public void BindEvent(Action<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}

		public void BindEvent(Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}

		/// <summary>
		/// A call that names its type arguments, as BindEvent{int}(M) does, binds through these
		/// generic overloads, the same way as the overload written out for that shape.
		/// </summary>
		public void BindEvent<T>(Action<T> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindEvent<T, X>(Action<T, X> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindEvent<T, X, Y>(Action<T, X, Y> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}
		public void BindEvent<T, X, Y, Z>(Action<T, X, Y, Z> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 4});
		}
		public void BindEvent<T, X, Y, Z, W>(Action<T, X, Y, Z, W> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (events == null)
			{
				events = new List<BaseViewEventElement>();
			}

			events.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 5});
		}

		/// <summary>
		/// Same naming and module rules as BindEvent, but the record goes to lastingEvents, which
		/// survives hides and is cleared only by Destroy.
		/// </summary>
		public void BindLastingEvent(Action handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");
			
			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			// No paramCount is set here, so it keeps its default for the parameterless shape.
			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler});
		}
		public void BindLastingEvent(Action<bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindLastingEvent(Action<int> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindLastingEvent(Action<Dictionary<string, bool>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindLastingEvent(Action<Dictionary<float, string>> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindLastingEvent(Action<BattleConfirmData> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}
		public void BindLastingEvent(Action<int, Vector3> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindLastingEvent(Action<bool, object> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 2});
		}
		public void BindLastingEvent(Action<int, Vector3, bool> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement()
				{eventName = eventName, handler = handler, paramCount = 3});
		}
		/// <summary>
		/// Generic one-argument form of the lasting binding, recorded with paramCount 1.
		/// </summary>
		public void BindLastingEvent<T>(Action<T> handler)
		{
			string eventName = handler.GetMethodInfo().Name;
			
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[模块为空]");
			AssertExUtils.IsTrue(eventName != null, "BaseView添加事件失败[eventName null]");

			module.BindEvent(eventName, handler);

			if (lastingEvents == null)
			{
				lastingEvents = new List<BaseViewEventElement>();
			}

			lastingEvents.Add(new BaseViewEventElement(){eventName = eventName, handler = handler, paramCount = 1});
		}

		/// <summary>
		/// Asserts that a module exists, though the listener is registered with RedPointManager. It
		/// is not recorded in events, lastingEvents or beforeEvents.
		/// </summary>
		public void BindRedPointEvent(string path, string key, Action<int> cb)
		{
			AssertExUtils.IsTrue(module != null, "BaseView添加事件失败[module null]");
			RedPointManager.Instance.AddListener(path, key, cb);
		}

		private void RemoveEventInner(BaseViewEventElement element)
		{
			if (element.paramCount == 0)
			{
				module.RemoveEvent(element.eventName, (Action)element.handler);
				return;
			}

			if (element.paramCount == 1)
			{
				module.RemoveEvent(element.eventName, (Action)element.handler);
			}
		}

		protected void removeEvent()
		{
			// Nothing to do without a module or with no recorded events.
			if (module == null || events == null || events.Count <= 0)
			{
				return;
			}

			foreach (var element in events)
			{
				// RemoveDelegateEvent takes the stored delegate as it was bound, whatever its
				// shape.
				module.RemoveDelegateEvent(element.eventName, element.handler);
			}
			events.Clear();
			// The list is dropped, so the next first show starts a new one from OnBindEvent.
			events = null;
		}

		private void removeLastingEvent()
		{
			// Reached only from Destroy; hides leave these bindings in place.
			if (module == null || lastingEvents == null || lastingEvents.Count <= 0)
			{
				return;
			}

			foreach (var element in lastingEvents)
			{
				module.RemoveDelegateEvent(element.eventName, element.handler);
			}
			lastingEvents.Clear();
			lastingEvents = null;
		}

		private void removeBeforeEvent()
		{
			// Reached only from __delete, after the view's GameObject has been destroyed.
			if (module == null || beforeEvents == null || beforeEvents.Count <= 0)
			{
				return;
			}

			foreach (var element in beforeEvents)
			{
				module.RemoveDelegateEvent(element.eventName, element.handler);
			}
			beforeEvents.Clear();
			beforeEvents = null;
		}
		#endregion

        #region 动态特效管理

		//创建动态特效
		private void CreateDynamicEffect(int configParamId)
		{
		}

		//播放动态特效
	    private void PlayDynamicEffect()
	    {
	        // Each call resets the effect before playing it and records that it has played.
	        if (dynamicEffect != null)
	        {
	            dynamicEffect.Reset();
	            dynamicEffect.Play();
	            isDynamicEffectPlayed = true;
	        }
	    }

		//关闭动态特效
		private void CloseByDynamicEffect(Action callback)
		{
			// With no effect set, callback is not invoked.
			if (dynamicEffect != null)
			{
				dynamicEffect.ExitEffect(callback);
			}
		}

		//销毁动态特效
		private void DestroyDynamicEffect()
		{
			// Deleting and clearing the field lets __delete run this without a second delete.
			if (dynamicEffect != null)
			{
				dynamicEffect.DeleteMe();
				dynamicEffect = null;
			}
		}

        #endregion

        #region 新手指引

        private GameObject GetPlayerGuideObjs(string name)
        {
            // Looks the name up under the view root and returns its GameObject, or null when it is
            // missing.
            Transform tr = Find(name);
            if (tr != null)
            {
                return tr.gameObject;
            }
            return null;
        }
        
        #endregion

        #region 适配异形屏

        public void SetAdaptMode( UIDefine.AdaptMode mode)
        {
            adaptMode = mode;
        }

        public bool IsInAdaptMode()
        {
	        // True only when the view asked for limit mode and the adapt setting from SettingCtrl
	        // is on; either one alone gives false.
	        return adaptMode == UIDefine.AdaptMode.limit && Facade.GetCtrl<SettingCtrl>().IsAdaptSettingOn();
        }

        private void checkAdaptMode()
        {
	        // Called once from firstCreate, passing the view and its root transform to
	        // UIUtils.AdapterAnomalousScreen.
	        UIUtils.AdapterAnomalousScreen(this, transform);
        }

        #endregion
        
        #region 生命周期回调函数

        //缓存对象
        protected virtual void OnCacheObject()
        {
        }

        //缓存完调用
        protected virtual void OnCreate()
        {

        }

        /// <summary>
        /// 重复显示
        /// </summary>
        protected virtual void OnRepeatShow()
        {
            
        }

        //添加事件
		protected virtual void OnBindBeforeEvent()
		{
			
		}

		/// <summary>
		/// Runs on every first show, before OnShow; bindings made here are removed on each hide.
		/// </summary>
		protected virtual void OnBindEvent()
		{
			
		}
		
		/// <summary>
		/// Runs once at creation; bindings made here last until Destroy.
		/// </summary>
		protected virtual void OnBindLastingEvent()
		{
			
		}
		
        // 绑定组件监听函数
        protected virtual void OnBindListener()
        {
            
        }

        //隐藏回调
        protected virtual void OnHide()
        {

        }

        //复位
        public virtual void OnReset()
        {
        }
        #endregion

        #region 基类添加

        /// <summary>
        /// Empty base step, called first in the creation sequence for the view and for each
        /// extension.
        /// </summary>
        private void __baseCreate()
        {
        }

        /// <summary>
        /// Empty base step, called first in the show sequence, before OnBindEvent.
        /// </summary>
        private void __baseShow()
        {
        }

        /// <summary>
        /// Called only when ShowObject ends with the view shown, after all show passes.
        /// </summary>
        private void __showComplete()
        {
        }

        /// <summary>
        /// Hide calls this before any check, so it runs even when the view is loading, hidden or
        /// already closing.
        /// </summary>
        private void __baseHide()
        {
        }
        #endregion
    }
}
