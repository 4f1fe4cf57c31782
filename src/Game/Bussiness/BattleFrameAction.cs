/*
 * Defines the battle frame action messages. Every class derives from BattleBaseFrameAction, and
 * its constructor sets frameAction to one FrameAction enum value. BattleFrameDataPacker writes
 * that value as the tag after the length prefix, and on decode it uses the tag to choose which
 * class to instantiate. The public fields are the payload: the packer reads and writes them by
 * name through GetValue and SetValue, in the order BattleFrameActionData.Field lists for that tag.
 * Decoding fills a freshly created instance, so any field that list does not cover keeps the
 * initializer value written here.
 */
using Game.BussinessData;
using Game.Logic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
	public class AddSkillIntegrateFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int skillId;
		public int skillLev;
		
		public AddSkillIntegrateFrameAction()
		{
			// Encode looks up the field list from frameAction, so changing the tag after
			// construction would serialize this payload with another action's layout.
			this.frameAction = BattleDefine.FrameAction.add_hero_skill;
		}
	}
	
	/// <summary>
	/// Carries the same buff group as RandomChangeHeroFrameAction and
	/// PlaceRoleIntegrateFrameAction: buffId, buffId2, buffSpecialType and buffSpecialValue, all
	/// starting at 0.
	/// </summary>
	public class AssignChangeHeroFrameAction: BattleBaseFrameAction
	{
		public int lastHeroUnitId;
		public int targetHeroId;
		public int targetStep;
		public int buffId;
		public int buffSpecialType;
		public int buffSpecialValue;
		public int buffId2;
		/// <summary>
		/// Starts true, while the isPlaceBattleing fields of PlaceRoleFrameAction,
		/// PlacePkRoleFrameAction and PlaceRoleIntegrateFrameAction start false, so a sender of
		/// this action must clear it explicitly to send false.
		/// </summary>
		public bool isPlaceBattleing = true;
		
		public AssignChangeHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.assign_change_hero;
		}
	}
	
	public class BigLotteryFrameAction: BattleBaseFrameAction
	{
		public int entityId;
		
		public BigLotteryFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.big_lottery;
		}
	}
	
	public class CreateEventFrameAction: BattleBaseFrameAction
	{
		public int eventId;
		
		public CreateEventFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.create_event;
		}
	}
	
	/// <summary>
	/// The start and end positions are plain ints on X and Z, and no field in this file is a float.
	/// </summary>
	public class CreateMainuiManualUnitFrameAction: BattleBaseFrameAction
	{
		public int order;
		public int baseId;
		public int initPosX;
		public int initPosZ;
		public int endPosX;
		public int endPosZ;
		
		public CreateMainuiManualUnitFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.create_mainui_manual_unit;
		}
	}
	
	/// <summary>
	/// The ints from round through skillLevel, and cloneMultValue, start at -1 rather than 0.
	/// finalDeltaX, finalDeltaZ, buffId, buffValue, the bools and the two longs start at their type
	/// defaults. Any of these that the packer's list leaves out arrives with that default.
	/// </summary>
	public class CreateOppositeUnitFrameAction: BattleBaseFrameAction
	{
		public int round = -1;
		public int gateId = -1;
		public int baseId = -1;
		public int lineId = -1;
		public int parentEntityId = -1;
		public int gridIndex = -1;
		public int relatedLevFactor = -1;
		public int relatedLevFixValue = -1;
		public int step = -1;
		public int level = -1;
		public int initOffset = -1;
		public int relatedMoveSpeedFactor = -1;
		public int mergeCount = -1;
		public int monsterSkillLev = -1;
		public int relatedLevAtkFactor = -1;
		public int relatedLevAtkFixValue = -1;
		public int tempRouteIndex = -1;
		public int heroBaseId = -1;
		public int grid = -1;
		public int skillId = -1;
		public int skillLevel = -1;
		public bool hasTransmitEffect;
		public int finalDeltaX;
		public int finalDeltaZ;
		public bool isMount;
		public bool isSmallSummon;
		public bool isDebugGenUnit;
		public int buffId;
		public int buffValue;
		public int cloneMultValue = -1;
		public bool isWoodenPile;
		/// <summary>
		/// These two fields are long. Write unboxes each field as exactly bool, int, float or
		/// string, and unboxing a boxed long as int throws InvalidCastException, so a long can only
		/// travel through a BinaryType case that matches its type.
		/// </summary>
		public long addCrystalGolemHp;
		public long addCrystalGolemAtk;
		
		public CreateOppositeUnitFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.create_opposite_unit;
		}
	}
	
	public class DelayRelSkillFrameAction: BattleBaseFrameAction
	{
		public int relEntityId;
		public int targetEntityId;
		public int skillId;
		
		public DelayRelSkillFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.delay_rel_skill;
		}
	}
	
	/// <summary>
	/// Has no payload fields of its own; the tag alone says which action happened.
	/// </summary>
	public class DrawFetchHeroFrameAction: BattleBaseFrameAction
	{
		
		public DrawFetchHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.draw_fetch_hero;
		}
	}
	
	/// <summary>
	/// Like DrawFetchHeroFrameAction, this carries only its tag.
	/// </summary>
	public class EndSinglePrepareFrameAction: BattleBaseFrameAction
	{
		
		public EndSinglePrepareFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.end_single_prepare;
		}
	}
	
	public class FallStepHeroFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int step;
		
		public FallStepHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.fall_step_hero;
		}
	}
	
	public class MakeMainSkillAvailableFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public bool flag;
		
		public MakeMainSkillAvailableFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.make_main_skill_available;
		}
	}
	
	public class ManualCreateMonsterFrameAction: BattleBaseFrameAction
	{
		public int lev;
		public int baseId;
		
		public ManualCreateMonsterFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.manual_create_monster;
		}
	}
	
	public class NextMultipleRogueFrameAction: BattleBaseFrameAction
	{
		public int assignHeroId;
		
		public NextMultipleRogueFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.next_multiple_rogue;
		}
	}
	
	/// <summary>
	/// The tag is get_pvp_box, not a name matching the class. Decode finds this class only through
	/// the FrameActionClass entry for that enum value.
	/// </summary>
	public class ObatinPvpBoxFrameAction: BattleBaseFrameAction
	{
		public int itemId;
		
		public ObatinPvpBoxFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.get_pvp_box;
		}
	}
	
	public class OpenGridFrameAction: BattleBaseFrameAction
	{
		public int grid;
		public int gridOpenSp;
		public bool isSpec;
		public int rogueId;
		public int rogueIndex;
		
		public OpenGridFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.open_grid;
		}
	}
	
	/// <summary>
	/// Describes both ends of a move, each with grid, hero and step: the source as heroId, step,
	/// lastGrid and lastGridStep, and the target as selectGrid, selectGridHeroId and
	/// selectGridStep. allowExchange is a separate flag.
	/// </summary>
	public class PlaceHeroMovedFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int step;
		public int lastGrid;
		public int lastGridStep;
		public int selectGrid;
		public int selectGridHeroId;
		public int selectGridStep;
		public bool allowExchange;
		
		public PlaceHeroMovedFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.place_hero_moved;
		}
	}
	
	/// <summary>
	/// Has exactly the same fields as PlaceRoleFrameAction; only the tag (place_pk_role versus
	/// place_role) tells the two apart on decode.
	/// </summary>
	public class PlacePkRoleFrameAction: BattleBaseFrameAction
	{
		public int grid;
		public int heroId;
		public bool isPlaceBattleing;
		public int drawSource;
		
		public PlacePkRoleFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.place_pk_role;
		}
	}
	
	public class PlaceRoleFrameAction: BattleBaseFrameAction
	{
		public int grid;
		public int heroId;
		public bool isPlaceBattleing;
		public int drawSource;
		
		public PlaceRoleFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.place_role;
		}
	}
	
	/// <summary>
	/// Holds every field of PlaceRoleFrameAction plus step, the buff group, merge and attack
	/// values, and three tip flags, under its own place_role_integrate tag.
	/// </summary>
	public class PlaceRoleIntegrateFrameAction: BattleBaseFrameAction
	{
		public int grid;
		public int heroId;
		public bool isPlaceBattleing;
		public int drawSource;
		public int heroItemIndex;
		public int step;
		public bool isSuitableHeroStar;
		public int atkFactor;
		public int joinMergeValue;
		public int buffId;
		public int buffId2;
		public int buffSpecialType;
		public int buffSpecialValue;
		public bool showAttrTips;
		public bool show2SkillTips;
		public bool show3SkillTips;
		public int oldHeroId;
		
		public PlaceRoleIntegrateFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.place_role_integrate;
		}
	}
	
	public class RandomChangeHeroFrameAction: BattleBaseFrameAction
	{
		public int unionId;
		public int heroId;
		public int grid;
		public int step;
		public int drawSource;
		public int buffId;
		public int buffSpecialType;
		public int buffSpecialValue;
		public int buffId2;
		public bool isIgnoreSelf;
		
		public RandomChangeHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.random_change_hero;
		}
	}
	
	/// <summary>
	/// All three flags start false, so a recall without them set is encoded as not a sale, with
	/// effect shown, and not the right row.
	/// </summary>
	public class RecallHeroFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int grid;
		public bool isSell;
		public bool notShowEffect;
		public bool isRightRow;
		
		public RecallHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.recall_hero;
		}
	}
	
	/// <summary>
	/// Carries only its tag, like the other field-less actions in this file.
	/// </summary>
	public class RefreshRogueFrameAction: BattleBaseFrameAction
	{
		
		public RefreshRogueFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.refresh_rogue;
		}
	}
	
	public class RemoveHeroSkillFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int skillId;
		
		public RemoveHeroSkillFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.remove_hero_skill;
		}
	}
	
	public class ReplaceHeroGlobalFrameAction: BattleBaseFrameAction
	{
		public int lastRoleIndex;
		public int newRoleIndex;
		
		public ReplaceHeroGlobalFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.replace_hero_global;
		}
	}
	
	public class SingleMergeUpStarFrameAction: BattleBaseFrameAction
	{
		public int lastHeroBaseId;
		public int selectGrid;
		public int selectGridUnionHeroId;
		public int heroItemIndex;
		
		public SingleMergeUpStarFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.single_merge_up_star;
		}
	}
	
	public class SingleRogueFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int num;
		public int star;
		public bool isMultiple;
		/// <summary>
		/// The only string field in this file. The packer writes it as a ushort byte count followed
		/// by UTF-8 bytes, and an empty string reads back as empty.
		/// </summary>
		public string desc;
		
		public SingleRogueFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.single_rogue;
		}
	}
	
	public class SkillRandomChangeHeroFrameAction: BattleBaseFrameAction
	{
		public int relId;
		public int targetId;
		public int skillId;
		public int targetBuffId;
		
		public SkillRandomChangeHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.skill_random_change_hero;
		}
	}
	
	public class SprintClickedFrameAction: BattleBaseFrameAction
	{
		/// <summary>
		/// Starts true, so a newly built action means sprint on unless the sender sets it false.
		/// The tag is change_sprint.
		/// </summary>
		public bool isSprint = true;
		
		public SprintClickedFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.change_sprint;
		}
	}
	
	public class SummonMonsterFrameAction: BattleBaseFrameAction
	{
		public int categoryType;
		public int baseId;
		public int num;
		
		public SummonMonsterFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.summon_monster;
		}
	}
	
	public class SyncRogueRefreshNumFrameAction: BattleBaseFrameAction
	{
		public int num;
		
		public SyncRogueRefreshNumFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.sync_rogue_refresh_num;
		}
	}
	
	public class UpgradeHeroFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int step;
		public bool showAttrTips;
		public bool show2SkillTips;
		public bool show3SkillTips;
		public bool isPlace;
		
		public UpgradeHeroFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.upgrade_hero;
		}
	}
	
	public class UpgradeSkillLevelFrameAction: BattleBaseFrameAction
	{
		public int heroId;
		public int skillId;
		public int skillLevel;
		
		public UpgradeSkillLevelFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.upgrade_skill_level;
		}
	}
	
	public class UseBoxFrameAction: BattleBaseFrameAction
	{
		public int itemId;
		public int dragPosX;
		public int dragPosY;
		/// <summary>
		/// dragPosZ starts at 1 while dragPosX and dragPosY start at 0. The tag is use_pvp_box,
		/// separate from the get_pvp_box tag of ObatinPvpBoxFrameAction.
		/// </summary>
		public int dragPosZ = 1;
		public int waitTime;
		
		public UseBoxFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_pvp_box;
		}
	}
	
	public class UseMountFrameAction: BattleBaseFrameAction
	{
		public int mountId;
		
		public UseMountFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_mount;
		}
	}
	
	public class UsePropFrameAction: BattleBaseFrameAction
	{
		public int propId;
		public int selectGrid;
		public int propIndex;
		
		public UsePropFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_prop;
		}
	}
	
	public class UsePvpFaceFrameAction: BattleBaseFrameAction
	{
		public int faceId;
		
		public UsePvpFaceFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_pvp_face;
		}
	}
	
	public class UsePvpRogueFrameAction: BattleBaseFrameAction
	{
		public int rogueId;
		public int round;
		
		public UsePvpRogueFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_pvp_rogue;
		}
	}
	
	public class UseRogueFrameAction: BattleBaseFrameAction
	{
		public int rogueId;
		public int rogueIndex;
		public int type;
		public int multipleSelectNum;
		public int selectIndex;
		public int useOldTreasureSelectRogue;
		
		public UseRogueFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_rogue;
		}
	}
	
	public class UseStrategyFrameAction: BattleBaseFrameAction
	{
		public int defenseId;
		
		public UseStrategyFrameAction()
		{
			this.frameAction = BattleDefine.FrameAction.use_strategy;
		}
	}

}
