/*
 * Binds the instance members of CSBattleEntrance, together with its static Instance and its
 * isBattleInitializeFinish field, into a Lua class through tolua. Register fills the class table
 * once. After that, each Lua call lands in one static callback that checks the argument count,
 * takes the CSBattleEntrance from stack index 1 (the self of a colon call) and reads the other
 * arguments from index 2 upward. The callback then calls the matching member and pushes its
 * results; out parameters are pushed after the return value as extra Lua results. The Instance
 * variable is how Lua obtains the object that the method callbacks expect as self.
 */
using System;
using LuaInterface;

public class CSBattleEntranceWrap
{
	/// <summary>
	/// Must run before Lua code indexes CSBattleEntrance. The string in each RegFunction is the
	/// name Lua scripts call, so renaming it breaks those scripts even if the C# side is unchanged.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Gives System.Object as the base type; every registration until EndClass lands in this
		// class.
		L.BeginClass(typeof(CSBattleEntrance), typeof(System.Object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("BuildEntityInfo", BuildEntityInfo);
		L.RegFunction("CancelOperate", CancelOperate);
		L.RegFunction("LoadCache", LoadCache);
		L.RegFunction("CheckAllCompleted", CheckAllCompleted);
		L.RegFunction("CheckDownloadCompleted", CheckDownloadCompleted);
		L.RegFunction("GetLoadingProgress", GetLoadingProgress);
		L.RegFunction("GetLoadingProgressIsComplete", GetLoadingProgressIsComplete);
		L.RegFunction("GetDownloadProgress", GetDownloadProgress);
		L.RegFunction("ShowBattleSkillPreview", ShowBattleSkillPreview);
		L.RegFunction("GetBattleSkillPreviewStandMonsterID", GetBattleSkillPreviewStandMonsterID);
		L.RegFunction("GetEntityBattleEntityProxy", GetEntityBattleEntityProxy);
		L.RegFunction("HasBattleDefineVar", HasBattleDefineVar);
		L.RegFunction("SetBattleDefineInt", SetBattleDefineInt);
		L.RegFunction("SetBattleDefineBool", SetBattleDefineBool);
		L.RegFunction("GetBattleDefineTransform", GetBattleDefineTransform);
		L.RegFunction("GetBattleDefineCamera", GetBattleDefineCamera);
		L.RegFunction("GetBattleDefineBool", GetBattleDefineBool);
		L.RegFunction("GetBattleDefineInt", GetBattleDefineInt);
		L.RegFunction("GetMainUIScene", GetMainUIScene);
		L.RegFunction("RemoveLevelBoss", RemoveLevelBoss);
		L.RegFunction("SummonLevelBoss", SummonLevelBoss);
		L.RegFunction("HasBossOrEliteCreated", HasBossOrEliteCreated);
		L.RegFunction("SkillPreviewStop", SkillPreviewStop);
		L.RegFunction("HideStandMonster", HideStandMonster);
		L.RegFunction("IsRunning", IsRunning);
		L.RegFunction("ResetTroop", ResetTroop);
		L.RegFunction("SkillPreviewStart", SkillPreviewStart);
		L.RegFunction("SetIsFirstUiBattle", SetIsFirstUiBattle);
		L.RegFunction("IsHeroSkillPreview", IsHeroSkillPreview);
		L.RegFunction("IsPreCreateMonsterCompleted", IsPreCreateMonsterCompleted);
		L.RegFunction("IsMainuiBattleEnterComplete", IsMainuiBattleEnterComplete);
		L.RegFunction("GetMissionNpcList", GetMissionNpcList);
		L.RegFunction("DisableAllSkills", DisableAllSkills);
		L.RegFunction("CameraShowEffectSceneIn", CameraShowEffectSceneIn);
		L.RegFunction("CheckCameraZ", CheckCameraZ);
		L.RegFunction("GetEntityCameraZ", GetEntityCameraZ);
		L.RegFunction("GetEntityCamera", GetEntityCamera);
		L.RegFunction("GetCameraScreenOrthographicSize", GetCameraScreenOrthographicSize);
		L.RegFunction("SetCameraAllOrthographicSize", SetCameraAllOrthographicSize);
		L.RegFunction("GetBattleCanvas", GetBattleCanvas);
		L.RegFunction("StartMainUIUnitMove", StartMainUIUnitMove);
		L.RegFunction("ClearAllMonster", ClearAllMonster);
		L.RegFunction("ForceOverBattle", ForceOverBattle);
		L.RegFunction("SetRunType", SetRunType);
		L.RegFunction("EnterBattle", EnterBattle);
		L.RegFunction("SettleBattleResult", SettleBattleResult);
		L.RegFunction("CheckCooperateEnter", CheckCooperateEnter);
		L.RegFunction("BattleFatalError", BattleFatalError);
		L.RegFunction("IsTemplateBattle", IsTemplateBattle);
		L.RegFunction("EntityInfoAllLoading", EntityInfoAllLoading);
		L.RegFunction("IsSpine", IsSpine);
		L.RegFunction("GetEntityInfo", GetEntityInfo);
		L.RegFunction("CacheSpineAtlas", CacheSpineAtlas);
		L.RegFunction("UpdateAllMainUISceneMat", UpdateAllMainUISceneMat);
		L.RegFunction("GetHeroUISkinsInfo", GetHeroUISkinsInfo);
		L.RegFunction("GetHeroEquipInfo", GetHeroEquipInfo);
		L.RegFunction("RefreshSingleRandomRogue", RefreshSingleRandomRogue);
		// The numbered Recv names are registered exactly as they appear on the C# side, each
		// taking Lua tables.
		L.RegFunction("Recv16511", Recv16511);
		L.RegFunction("Recv16515", Recv16515);
		L.RegFunction("Recv16507", Recv16507);
		L.RegFunction("Recv16508", Recv16508);
		L.RegFunction("Recv16499", Recv16499);
		L.RegFunction("SyncTime", SyncTime);
		L.RegFunction("ChangeBattleDebugViewActive", ChangeBattleDebugViewActive);
		L.RegFunction("ChangeTemplateDebugViewActive", ChangeTemplateDebugViewActive);
		L.RegFunction("FramePause", FramePause);
		L.RegFunction("ParseTableByLua", ParseTableByLua);
		L.RegFunction("ParseTableByCustomIndex", ParseTableByCustomIndex);
		L.RegFunction("GetAllOpFrame", GetAllOpFrame);
		L.RegFunction("IsBattle", IsBattle);
		L.RegFunction("IsBattleing", IsBattleing);
		L.RegFunction("IsBeginBattle", IsBeginBattle);
		L.RegFunction("IsSingleMode", IsSingleMode);
		L.RegFunction("IsBattleOver", IsBattleOver);
		L.RegFunction("IsCooperate", IsCooperate);
		L.RegFunction("SendOver", SendOver);
		L.RegFunction("CleanOverCtrl", CleanOverCtrl);
		L.RegFunction("ResetUICamera", ResetUICamera);
		L.RegFunction("OverBattle", OverBattle);
		L.RegFunction("CloseBattleNetworkFailureView", CloseBattleNetworkFailureView);
		L.RegFunction("GetBattleResultData", GetBattleResultData);
		L.RegFunction("GetBattleResult", GetBattleResult);
		L.RegFunction("CloseBattleResultWindow", CloseBattleResultWindow);
		L.RegFunction("ReturnHeartBeat", ReturnHeartBeat);
		L.RegFunction("SyncRoleInfo", SyncRoleInfo);
		L.RegFunction("CheckBaltteResultData", CheckBaltteResultData);
		L.RegFunction("GetHeroRogueCount", GetHeroRogueCount);
		L.RegFunction("GetPlaceHeroCount", GetPlaceHeroCount);
		L.RegFunction("GetHeroIdByBaseId", GetHeroIdByBaseId);
		L.RegFunction("OnEnterMainUIFirst", OnEnterMainUIFirst);
		L.RegFunction("OnEnterMainUI", OnEnterMainUI);
		L.RegFunction("OnEnterLoginWindow", OnEnterLoginWindow);
		L.RegFunction("SetDebugParams", SetDebugParams);
		L.RegFunction("HasMiscSeed", HasMiscSeed);
		L.RegFunction("StartOnCheckBattle", StartOnCheckBattle);
		L.RegFunction("SetBattleGuideInGuiding", SetBattleGuideInGuiding);
		L.RegFunction("OnKillMonsterDoneEvent", OnKillMonsterDoneEvent);
		L.RegFunction("GetMeGroupIndex", GetMeGroupIndex);
		L.RegFunction("GetPkGroupIndex", GetPkGroupIndex);
		L.RegFunction("IsShowingRogueView", IsShowingRogueView);
		L.RegFunction("GetExistSp", GetExistSp);
		L.RegFunction("SetExistSp", SetExistSp);
		L.RegFunction("GetGridPos", GetGridPos);
		L.RegFunction("WorldToScreenPoint", WorldToScreenPoint);
		L.RegFunction("AddSingleRogue", AddSingleRogue);
		L.RegFunction("SetGuidePause", SetGuidePause);
		L.RegFunction("SetAICtrlEnabled", SetAICtrlEnabled);
		L.RegFunction("SetMonsterGuideMove", SetMonsterGuideMove);
		L.RegFunction("CheckNetworkFailureTimer", CheckNetworkFailureTimer);
		L.RegFunction("GetUINode", GetUINode);
		L.RegFunction("GetRoleAttrBaseId", GetRoleAttrBaseId);
		L.RegFunction("SetEntitySilence", SetEntitySilence);
		L.RegFunction("CheckSmartGrid", CheckSmartGrid);
		L.RegFunction("GetColliderNode", GetColliderNode);
		L.RegFunction("GetColliderPos", GetColliderPos);
		L.RegFunction("GetViewAnimClip", GetViewAnimClip);
		L.RegFunction("PosToGrid", PosToGrid);
		L.RegFunction("UpdateSettingInfo", UpdateSettingInfo);
		L.RegFunction("RefreshOpView", RefreshOpView);
		L.RegFunction("GetHeroResourceData", GetHeroResourceData);
		L.RegFunction("FireConfirmSubmit", FireConfirmSubmit);
		L.RegFunction("FireConfirmCancel", FireConfirmCancel);
		L.RegFunction("CloseConfrimTips", CloseConfrimTips);
		L.RegFunction("GetAccumulatedTime", GetAccumulatedTime);
		L.RegFunction("SetPreloadBassRes", SetPreloadBassRes);
		L.RegFunction("GetBattleGuildChallengeBossId", GetBattleGuildChallengeBossId);
		L.RegFunction("GetGuildChallengeNpcList", GetGuildChallengeNpcList);
		L.RegFunction("GetGuildChallengeDmgCount", GetGuildChallengeDmgCount);
		L.RegFunction("GetGuildChallengeCurrentLevel", GetGuildChallengeCurrentLevel);
		L.RegFunction("GetSettleGateId", GetSettleGateId);
		L.RegFunction("GetTotalDmg", GetTotalDmg);
		L.RegFunction("GetIntBattleValue", GetIntBattleValue);
		L.RegFunction("GetLongBattleValue", GetLongBattleValue);
		L.RegFunction("GetStringBattleValue", GetStringBattleValue);
		L.RegFunction("GetIntListBattleValue", GetIntListBattleValue);
		L.RegFunction("NotifyEvent", NotifyEvent);
		L.RegFunction("NotifyEventBool", NotifyEventBool);
		L.RegFunction("NotifyEventInt", NotifyEventInt);
		L.RegFunction("NotifyEventString", NotifyEventString);
		L.RegFunction("GetUseRogueCountTable", GetUseRogueCountTable);
		L.RegFunction("GetIconSprite", GetIconSprite);
		L.RegFunction("OnLowMemory", OnLowMemory);
		L.RegFunction("UpdateTMPAlpha", UpdateTMPAlpha);
		L.RegFunction("UpdateTMPFontColor", UpdateTMPFontColor);
		L.RegFunction("GetRoleStrategyId", GetRoleStrategyId);
		L.RegFunction("SetGcEntityDataFlag", SetGcEntityDataFlag);
		L.RegFunction("GetLogicFrame", GetLogicFrame);
		L.RegFunction("FireRedPointCallback", FireRedPointCallback);
		L.RegFunction("DeleteLocalFrameFile", DeleteLocalFrameFile);
		L.RegFunction("EnableUseRead", EnableUseRead);
		L.RegFunction("ShowBattleChatMsg", ShowBattleChatMsg);
		L.RegFunction("SetEnableBattleChatFace", SetEnableBattleChatFace);
		L.RegFunction("SetEnableReportCooperateBattle", SetEnableReportCooperateBattle);
		L.RegFunction("GetMaskImageTransform", GetMaskImageTransform);
		L.RegFunction("CreateImageMask", CreateImageMask);
		L.RegFunction("DestoryImageMask", DestoryImageMask);
		L.RegFunction("RefreshMultipleRandomRogue", RefreshMultipleRandomRogue);
		L.RegFunction("SetUseWxTcp", SetUseWxTcp);
		L.RegFunction("ResetOpView", ResetOpView);
		L.RegFunction("CheckConnectInOpView", CheckConnectInOpView);
		L.RegFunction("IsSingleGuildChallenge", IsSingleGuildChallenge);
		L.RegFunction("BeginReplayBattle", BeginReplayBattle);
		L.RegFunction("IsCrossPvp", IsCrossPvp);
		L.RegFunction("GetChristmasChallengeScore", GetChristmasChallengeScore);
		L.RegFunction("SetChristmasOpenDebugLog", SetChristmasOpenDebugLog);
		L.RegFunction("UpdateSettingData", UpdateSettingData);
		// Lua's tostring on a CSBattleEntrance value goes through the shared tolua helper.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// isBattleInitializeFinish is an instance field, so its accessors read self from index 1,
		// unlike Instance below.
		L.RegVar("isBattleInitializeFinish", get_isBattleInitializeFinish, set_isBattleInitializeFinish);
		// Instance is static, so its getter takes nothing from the stack, and its setter reads
		// only the assigned value.
		L.RegVar("Instance", get_Instance, set_Instance);
		// Closes the class; registrations after this point would not belong to CSBattleEntrance.
		L.EndClass();
	}

	/// <summary>
	/// Lua form obj:Initialize(). It takes only self and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			// Exactly one argument, the self object. A dot call with no arguments fails this count
			// check.
			ToLua.CheckArgsCount(L, 1);
			// Rejects a value at index 1 that is not a CSBattleEntrance, so passing the wrong
			// object as self fails before any member runs.
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.Initialize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua string to BuildEntityInfo and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BuildEntityInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// The string is at index 2 because self takes index 1.
			string arg0 = ToLua.CheckString(L, 2);
			obj.BuildEntityInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A self-only call that returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CancelOperate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CancelOperate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A self-only call; LoadCache's work is not reflected in any pushed value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadCache(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.LoadCache();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns CheckAllCompleted's bool as the single Lua result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckAllCompleted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// Read here once per Lua call, so Lua sees the value at the moment of the call.
			bool o = obj.CheckAllCompleted();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns CheckDownloadCompleted's bool as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckDownloadCompleted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.CheckDownloadCompleted();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the float progress as a Lua number; for example, 0.5f arrives as 0.5.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLoadingProgress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			float o = obj.GetLoadingProgress();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the bool from GetLoadingProgressIsComplete, separate from the numeric progress
	/// above.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLoadingProgressIsComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.GetLoadingProgressIsComplete();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the float download progress as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDownloadProgress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			float o = obj.GetDownloadProgress();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ShowBattleSkillPreview with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowBattleSkillPreview(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ShowBattleSkillPreview();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int through lua_pushinteger as the one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleSkillPreviewStandMonsterID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetBattleSkillPreviewStandMonsterID();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int id and returns a Game.Bussiness.BattleBaseEntity, pushed as an object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityBattleEntityProxy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// A fractional id is truncated, so 12.9 selects entity 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Bussiness.BattleBaseEntity o = obj.GetEntityBattleEntityProxy(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Checks a string key and returns a bool. The Set and Get BattleDefine callbacks below take
	/// the same string key at index 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasBattleDefineVar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool o = obj.HasBattleDefineVar(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Stack layout: self, key string, int value. Three slots are required.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBattleDefineInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// Truncated toward zero, so -1.5 is stored as -1.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetBattleDefineInt(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same layout as SetBattleDefineInt, but index 3 must be a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBattleDefineBool(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetBattleDefineBool(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up a Transform by string key and pushes it with the Unity-object Push overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleDefineTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Transform o = obj.GetBattleDefineTransform(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up a Camera by string key and returns it as the single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleDefineCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Camera o = obj.GetBattleDefineCamera(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the bool stored under a string key.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleDefineBool(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool o = obj.GetBattleDefineBool(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the int stored under a string key through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleDefineInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			int o = obj.GetBattleDefineInt(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns a UnityEngine.Texture.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMainUIScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Texture o = obj.GetMainUIScene(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to RemoveLevelBoss with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveLevelBoss(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.RemoveLevelBoss();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SummonLevelBoss with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SummonLevelBoss(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SummonLevelBoss();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns HasBossOrEliteCreated's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasBossOrEliteCreated(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.HasBossOrEliteCreated();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SkillPreviewStop; SkillPreviewStart is bound further down.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SkillPreviewStop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SkillPreviewStop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to HideStandMonster with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HideStandMonster(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.HideStandMonster();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsRunning's bool as the only result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsRunning(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsRunning();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua boolean from index 2 to ResetTroop.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetTroop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ResetTroop(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SkillPreviewStart with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SkillPreviewStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SkillPreviewStart();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean from index 2 to SetIsFirstUiBattle.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetIsFirstUiBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsFirstUiBattle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsHeroSkillPreview's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsHeroSkillPreview(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsHeroSkillPreview();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsPreCreateMonsterCompleted's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsPreCreateMonsterCompleted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsPreCreateMonsterCompleted();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsMainuiBattleEnterComplete's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsMainuiBattleEnterComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsMainuiBattleEnterComplete();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns a List&lt;int&gt;.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMissionNpcList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<int> o = obj.GetMissionNpcList(arg0);
			// The list is pushed as a single object; nothing here copies its elements into a Lua
			// table.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to DisableAllSkills with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DisableAllSkills(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.DisableAllSkills();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to CameraShowEffectSceneIn with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CameraShowEffectSceneIn(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CameraShowEffectSceneIn();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to CheckCameraZ and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckCameraZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.CheckCameraZ(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a float as a Lua number.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityCameraZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			float o = obj.GetEntityCameraZ();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the Camera from GetEntityCamera as one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Camera o = obj.GetEntityCamera();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the float from GetCameraScreenOrthographicSize.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCameraScreenOrthographicSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			float o = obj.GetCameraScreenOrthographicSize();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Sets a size from one Lua number and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetCameraAllOrthographicSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// Narrowed from double to float, so digits beyond float precision are lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetCameraAllOrthographicSize(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the Canvas from GetBattleCanvas.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleCanvas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Canvas o = obj.GetBattleCanvas();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to StartMainUIUnitMove with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartMainUIUnitMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.StartMainUIUnitMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ClearAllMonster with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearAllMonster(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ClearAllMonster();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ForceOverBattle with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ForceOverBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ForceOverBattle();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an int from index 2 to SetRunType; a value of 2.7 arrives as 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRunType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetRunType(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one string to EnterBattle and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EnterBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.EnterBattle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one string to SettleBattleResult and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SettleBattleResult(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.SettleBattleResult(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a truncated int to CheckCooperateEnter and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckCooperateEnter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.CheckCooperateEnter(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one string to BattleFatalError and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BattleFatalError(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.BattleFatalError(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsTemplateBattle's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsTemplateBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsTemplateBattle();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns EntityInfoAllLoading's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EntityInfoAllLoading(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.EntityInfoAllLoading();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns IsSpine's bool for it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsSpine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsSpine(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns a Game.Bussiness.EntityInfo object. That object can be handed back
	/// to CacheSpineAtlas below.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEntityInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Game.Bussiness.EntityInfo o = obj.GetEntityInfo(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Expects at index 2 an EntityInfo, such as the object returned by GetEntityInfo. Any other
	/// value fails the type check.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CacheSpineAtlas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			Game.Bussiness.EntityInfo arg0 = (Game.Bussiness.EntityInfo)ToLua.CheckObject<Game.Bussiness.EntityInfo>(L, 2);
			obj.CacheSpineAtlas(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to UpdateAllMainUISceneMat with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateAllMainUISceneMat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.UpdateAllMainUISceneMat();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two ints and returns a string[] pushed with the array overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHeroUISkinsInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The second int is at index 3; both ints are truncated toward zero.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			string[] o = obj.GetHeroUISkinsInfo(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns a Dictionary&lt;int, int&gt;, pushed as a single object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHeroEquipInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.Dictionary<int, int> o = obj.GetHeroEquipInfo(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an int and a bool to RefreshSingleRandomRogue; RefreshMultipleRandomRogue below takes
	/// only the bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RefreshSingleRandomRogue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.RefreshSingleRandomRogue(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps the Lua table at index 2 as a LuaTable and passes it to Recv16511.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recv16511(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// Index 2 must be a table; any other type fails this check before Recv16511 runs.
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.Recv16511(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua table to Recv16515 and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recv16515(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.Recv16515(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua table to Recv16507 and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recv16507(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.Recv16507(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The only Recv binding taking two tables, at indexes 2 and 3, so the count is three.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recv16508(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaInterface.LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
			obj.Recv16508(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua table to Recv16499 and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Recv16499(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.Recv16499(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes two Lua numbers as longs to SyncTime and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SyncTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// The value passes through a double first, so integers above 2^53 may already be
			// rounded before the cast.
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
			long arg1 = (long)LuaDLL.luaL_checknumber(L, 3);
			obj.SyncTime(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ChangeBattleDebugViewActive with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeBattleDebugViewActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ChangeBattleDebugViewActive();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ChangeTemplateDebugViewActive with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeTemplateDebugViewActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ChangeTemplateDebugViewActive();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to FramePause with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FramePause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.FramePause();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ParseTableByLua; ParseTableByCustomIndex below adds an int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ParseTableByLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ParseTableByLua();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an int to ParseTableByCustomIndex and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ParseTableByCustomIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ParseTableByCustomIndex(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns two values, the BattleFrame array and then the int out parameter, so Lua writes
	/// local frames, n = obj:GetAllOpFrame().
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllOpFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// No initial value is needed because the call assigns the out parameter.
			int arg0;
			Game.Logic.BattleFrame[] o = obj.GetAllOpFrame(out arg0);
			ToLua.Push(L, o);
			LuaDLL.lua_pushinteger(L, arg0);
			// Two results, in the same order as pushed.
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsBattle's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsBattle();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsBattleing's bool; it is a separate member from IsBattle above.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsBattleing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsBattleing();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsBeginBattle's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsBeginBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsBeginBattle();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsSingleMode's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsSingleMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsSingleMode();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsBattleOver's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsBattleOver(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsBattleOver();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsCooperate's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsCooperate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsCooperate();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SendOver with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendOver(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SendOver();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to CleanOverCtrl with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CleanOverCtrl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CleanOverCtrl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ResetUICamera with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetUICamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ResetUICamera();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to OverBattle; ForceOverBattle above takes no argument.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OverBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.OverBattle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to CloseBattleNetworkFailureView with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloseBattleNetworkFailureView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CloseBattleNetworkFailureView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the string from GetBattleResultData through lua_pushstring.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleResultData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string o = obj.GetBattleResultData();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the int from GetBattleResult.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleResult(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetBattleResult();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one string to CloseBattleResultWindow and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloseBattleResultWindow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.CloseBattleResultWindow(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ReturnHeartBeat with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReturnHeartBeat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ReturnHeartBeat();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SyncRoleInfo with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SyncRoleInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SyncRoleInfo();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to CheckBaltteResultData; the name is registered with the same spelling for
	/// Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckBaltteResultData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CheckBaltteResultData();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two ints at indexes 2 and 3 and returns one int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHeroRogueCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int o = obj.GetHeroRogueCount(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one int and returns one int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPlaceHeroCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetPlaceHeroCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one int and returns the int from GetHeroIdByBaseId.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHeroIdByBaseId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetHeroIdByBaseId(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to OnEnterMainUIFirst; OnEnterMainUI below is a separate binding.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnEnterMainUIFirst(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.OnEnterMainUIFirst();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to OnEnterMainUI with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnEnterMainUI(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.OnEnterMainUI();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to OnEnterLoginWindow with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnEnterLoginWindow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.OnEnterLoginWindow();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes two Lua booleans, at indexes 2 and 3, to SetDebugParams.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetDebugParams(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetDebugParams(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns HasMiscSeed's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasMiscSeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.HasMiscSeed();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to StartOnCheckBattle with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartOnCheckBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.StartOnCheckBattle();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to SetBattleGuideInGuiding; unlike the other Set bindings it takes no value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBattleGuideInGuiding(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SetBattleGuideInGuiding();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to OnKillMonsterDoneEvent with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnKillMonsterDoneEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.OnKillMonsterDoneEvent();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetMeGroupIndex.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMeGroupIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetMeGroupIndex();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetPkGroupIndex.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPkGroupIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetPkGroupIndex();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsShowingRogueView's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsShowingRogueView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsShowingRogueView();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the int from GetExistSp; SetExistSp below writes through the matching setter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetExistSp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetExistSp();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an int to SetExistSp. A Lua value of 3.6 arrives as 3, so GetExistSp would then see
	/// what SetExistSp made of 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetExistSp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetExistSp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns two ints, the two out parameters, in declaration order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGridPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// Both out locals are assigned by GetGridPos before being pushed.
			int arg1;
			int arg2;
			obj.GetGridPos(arg0, out arg1, out arg2);
			LuaDLL.lua_pushinteger(L, arg1);
			LuaDLL.lua_pushinteger(L, arg2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two ints and returns a UnityEngine.Vector3, pushed with the vector overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WorldToScreenPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.Vector3 o = obj.WorldToScreenPoint(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes two ints to AddSingleRogue and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddSingleRogue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.AddSingleRogue(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetGuidePause.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetGuidePause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetGuidePause(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetAICtrlEnabled.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAICtrlEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetAICtrlEnabled(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetMonsterGuideMove.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMonsterGuideMove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetMonsterGuideMove(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to CheckNetworkFailureTimer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckNetworkFailureTimer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.CheckNetworkFailureTimer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two strings and returns a RectTransform.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUINode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			UnityEngine.RectTransform o = obj.GetUINode(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns the int from GetRoleAttrBaseId.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoleAttrBaseId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetRoleAttrBaseId(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an int to SetEntitySilence and returns nothing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEntitySilence(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetEntitySilence(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two ints and returns three values: the bool result, then the two out ints. Lua reads
	/// them as ok, a, b = obj:CheckSmartGrid(x, y).
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckSmartGrid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2;
			int arg3;
			bool o = obj.CheckSmartGrid(arg0, arg1, out arg2, out arg3);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushinteger(L, arg2);
			LuaDLL.lua_pushinteger(L, arg3);
			// The result count of three must match the three pushes above, or Lua would read the
			// wrong values.
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the BoxCollider from GetColliderNode.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetColliderNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.BoxCollider o = obj.GetColliderNode();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a Vector3 from GetColliderPos.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetColliderPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Vector3 o = obj.GetColliderPos();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns an AnimationClip.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetViewAnimClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.AnimationClip o = obj.GetViewAnimClip(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two ints and returns one int from PosToGrid.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PosToGrid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int o = obj.PosToGrid(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua array of numbers, read as int[], to UpdateSettingInfo.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateSettingInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// Each element is converted to int; the table must hold numbers for the check to pass.
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.UpdateSettingInfo(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to RefreshOpView; ResetOpView further down is a separate binding.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RefreshOpView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.RefreshOpView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and a bool, then returns three ints from the out parameters in declaration
	/// order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHeroResourceData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			int arg2;
			int arg3;
			int arg4;
			obj.GetHeroResourceData(arg0, arg1, out arg2, out arg3, out arg4);
			LuaDLL.lua_pushinteger(L, arg2);
			LuaDLL.lua_pushinteger(L, arg3);
			LuaDLL.lua_pushinteger(L, arg4);
			// Three results, matching the three pushes.
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to FireConfirmSubmit with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FireConfirmSubmit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.FireConfirmSubmit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to FireConfirmCancel, the counterpart of FireConfirmSubmit.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FireConfirmCancel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.FireConfirmCancel();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to CloseConfrimTips; the spelling is the registered Lua name.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloseConfrimTips(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.CloseConfrimTips();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetAccumulatedTime.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAccumulatedTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetAccumulatedTime();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes the GameObject at index 2 to SetPreloadBassRes.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPreloadBassRes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			// Index 2 must be a GameObject; other Unity objects fail this check.
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 2);
			obj.SetPreloadBassRes(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetBattleGuildChallengeBossId.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetBattleGuildChallengeBossId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetBattleGuildChallengeBossId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and returns a List&lt;int&gt; pushed as one object, as GetMissionNpcList does.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGuildChallengeNpcList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.List<int> o = obj.GetGuildChallengeNpcList(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a long through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGuildChallengeDmgCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			long o = obj.GetGuildChallengeDmgCount();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetGuildChallengeCurrentLevel.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGuildChallengeCurrentLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetGuildChallengeCurrentLevel();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetSettleGateId.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSettleGateId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetSettleGateId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the long from GetTotalDmg.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTotalDmg(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			long o = obj.GetTotalDmg();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two strings and returns an int. The Long, String and IntList variants below use the
	/// same two-string argument layout.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIntBattleValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			int o = obj.GetIntBattleValue(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two-string layout; the long result goes through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLongBattleValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			long o = obj.GetLongBattleValue(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two-string layout; the string result goes through lua_pushstring.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetStringBattleValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			string o = obj.GetStringBattleValue(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two-string layout; the List&lt;int&gt; result is pushed as one object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIntListBattleValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			System.Collections.Generic.List<int> o = obj.GetIntListBattleValue(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes an event name to NotifyEvent. The Bool, Int and String variants below add one typed
	/// value at index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int NotifyEvent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.NotifyEvent(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Event name plus a Lua boolean at index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int NotifyEventBool(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.NotifyEventBool(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Event name plus a number at index 3, truncated to int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int NotifyEventInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.NotifyEventInt(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Event name plus a second string at index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int NotifyEventString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.NotifyEventString(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an int and pushes the returned LuaTable back onto the stack as the single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUseRogueCountTable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			LuaInterface.LuaTable o = obj.GetUseRogueCountTable(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a string and returns a Sprite.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIconSprite(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Sprite o = obj.GetIconSprite(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to OnLowMemory.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnLowMemory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.OnLowMemory(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Transform and a float to UpdateTMPAlpha; the number is narrowed to float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateTMPAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.UpdateTMPAlpha(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes nine stack slots: self, then transform, color, string, color, float, color, float,
	/// float, in the C# parameter order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateTMPFontColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 9);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
			// Colors at indexes 3, 5 and 7 are read with ToColor, while the other slots go through
			// check calls.
			UnityEngine.Color arg1 = ToLua.ToColor(L, 3);
			string arg2 = ToLua.CheckString(L, 4);
			UnityEngine.Color arg3 = ToLua.ToColor(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			UnityEngine.Color arg5 = ToLua.ToColor(L, 7);
			float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
			float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
			obj.UpdateTMPFontColor(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns an int from GetRoleStrategyId.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRoleStrategyId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetRoleStrategyId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetGcEntityDataFlag.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetGcEntityDataFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetGcEntityDataFlag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the int from GetLogicFrame.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLogicFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int o = obj.GetLogicFrame();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a string and a truncated int to FireRedPointCallback.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FireRedPointCallback(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.FireRedPointCallback(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to DeleteLocalFrameFile with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DeleteLocalFrameFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.DeleteLocalFrameFile();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to EnableUseRead with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EnableUseRead(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.EnableUseRead();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua table to ShowBattleChatMsg.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowBattleChatMsg(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.ShowBattleChatMsg(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetEnableBattleChatFace.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEnableBattleChatFace(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetEnableBattleChatFace(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetEnableReportCooperateBattle.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEnableReportCooperateBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetEnableReportCooperateBattle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the Transform from GetMaskImageTransform.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMaskImageTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Transform o = obj.GetMaskImageTransform();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes two Transforms, at indexes 2 and 3, to CreateImageMask; DestoryImageMask below takes
	/// none.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateImageMask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 3);
			obj.CreateImageMask(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to DestoryImageMask; the spelling is the registered Lua name.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DestoryImageMask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.DestoryImageMask();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to RefreshMultipleRandomRogue.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RefreshMultipleRandomRogue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.RefreshMultipleRandomRogue(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to SetUseWxTcp.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetUseWxTcp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetUseWxTcp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call to ResetOpView with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetOpView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.ResetOpView();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes a Lua boolean to CheckConnectInOpView.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckConnectInOpView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.CheckConnectInOpView(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsSingleGuildChallenge's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsSingleGuildChallenge(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsSingleGuildChallenge();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes one Lua table to BeginReplayBattle.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginReplayBattle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.BeginReplayBattle(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns IsCrossPvp's bool.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsCrossPvp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			bool o = obj.IsCrossPvp();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a long through lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetChristmasChallengeScore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			long o = obj.GetChristmasChallengeScore();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Self-only call; despite the Set prefix, it takes no value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetChristmasOpenDebugLog(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			obj.SetChristmasOpenDebugLog();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes two ints, at indexes 2 and 3, to UpdateSettingData; UpdateSettingInfo above takes an
	/// array instead.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateSettingData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSBattleEntrance obj = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.UpdateSettingData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter for the instance field. It takes self from index 1 and returns the field as a Lua
	/// boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isBattleInitializeFinish(IntPtr L)
	{
		// Declared before try so the catch can pass whatever was read to toluaL_exception.
		object o = null;

		try
		{
			// Reads index 1 without a type check. When self is nil, the field access throws, and
			// the catch reports it with the nil-index message below.
			o = ToLua.ToObject(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)o;
			bool ret = obj.isBattleInitializeFinish;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passes the read object and a message naming the field, so an error for a nil self
			// names isBattleInitializeFinish.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isBattleInitializeFinish on a nil value");
		}
	}

	/// <summary>
	/// Returns the static Instance without reading the stack; this is the object the method
	/// callbacks expect at index 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, CSBattleEntrance.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter for the instance field. Self is at index 1 and the new value, which must be a
	/// boolean, is at index 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isBattleInitializeFinish(IntPtr L)
	{
		// Kept outside try so the catch can pass it to toluaL_exception, as the getter does.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSBattleEntrance obj = (CSBattleEntrance)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isBattleInitializeFinish = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isBattleInitializeFinish on a nil value");
		}
	}

	/// <summary>
	/// Assigns the static Instance from index 2. The value must be a CSBattleEntrance, and index 1
	/// is not read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		try
		{
			CSBattleEntrance arg0 = (CSBattleEntrance)ToLua.CheckObject<CSBattleEntrance>(L, 2);
			CSBattleEntrance.Instance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
