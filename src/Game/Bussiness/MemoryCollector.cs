/*
 * Records a per-frame snapshot of battle state and dumps every snapshot to a text file for
 * comparing runs. BeginCollector decides whether collection is on. Collector then stores one
 * snapshot per logic frame with entities, skills, buffs, passives and started skill trees, while
 * CollectorOp stores that frame's operation list. WriteFile walks frames 1 to maxFrame, adding
 * each frame's operations as reflected field dumps and the random values BattleHelper logged. It
 * writes a file named by group index, clears everything and calls EndCollector, so a session
 * yields one dump.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
public class MemoryCollector
{
    /// <summary>
    /// One shared collector; the state below lives for the whole process unless WriteFile clears
    /// it.
    /// </summary>
    public static MemoryCollector Instance = new MemoryCollector();
    GameContext ctx = GameContext.GetInstance();
    /// <summary>
    /// Snapshots keyed by logic frame; collecting the same frame twice keeps only the later one.
    /// </summary>
    Dictionary<int, MemoryCollectInfo> memoryDatas = new Dictionary<int, MemoryCollectInfo>();
    /// <summary>
    /// Holds the caller's list itself, so entries added to it after CollectorOp still appear in the
    /// dump.
    /// </summary>
    Dictionary<int, List<BattleBaseFrameAction>> opDatas = new Dictionary<int, List<BattleBaseFrameAction>>();
    /// <summary>
    /// Set while WriteFile builds and writes, so a call arriving while a write is in progress
    /// returns at once.
    /// </summary>
    bool writingFile = false;
    /// <summary>
    /// Frame of the latest Collector call; WriteFile walks 1 to this value and logs an error for
    /// each frame with no snapshot.
    /// </summary>
    int maxFrame;
    /// <summary>
    /// Copy of the global flag taken in BeginCollector; CollectorOp and WriteFile check this copy,
    /// while Collector reads the global flag directly.
    /// </summary>
    bool _isMemoryCollector = false;

    /// <summary>
    /// Instance fields of any visibility, so private state of a frame action is dumped too.
    /// </summary>
    private const System.Reflection.BindingFlags DumpFieldBindingFlags =
        System.Reflection.BindingFlags.Instance |
        System.Reflection.BindingFlags.Public |
        System.Reflection.BindingFlags.NonPublic;

    /// <summary>
    /// Field lists per runtime type, built by reflection once and reused for every later action of
    /// that type.
    /// </summary>
    private static readonly Dictionary<Type, System.Reflection.FieldInfo[]> frameActionFieldCache =
        new Dictionary<Type, System.Reflection.FieldInfo[]>();

    public MemoryCollector()
    {
    }

    /// <summary>
    /// During hero skill preview the flag is left untouched. In the editor or on PC, collection
    /// turns on only for cooperate battles. The second check then forces it off outside debug
    /// builds and on mobile or web, so a PC debug cooperate battle collects and a mobile one never
    /// does. On other platforms in debug, the global flag keeps its earlier value.
    /// </summary>
    public void BeginCollector()
    {
        if (BattleDefine.isHeroSkillPreview)
            return;

        if (ctx.Editor || BaseUtils.IsPc())
        {
            // The battle type is read from BattleProxy at this moment, so it decides collection
            // for the whole session.
            BattleDefine.isMemoryCollector = Facade.GetProxy<BattleProxy>().battleType == BattleDefine.BattleType.cooperate;
            PrintUtils.LogFormat("BattleDefine.isMemoryCollector1:{0}", BattleDefine.isMemoryCollector);
        }

        if (DebugUtils.IS_DEBUG == false || BaseUtils.IsMobile() || BaseUtils.IsWeb())
        {
            BattleDefine.isMemoryCollector = false;
            PrintUtils.LogFormat("BattleDefine.isMemoryCollector2:{0}", BattleDefine.isMemoryCollector);
        }
        
        _isMemoryCollector = BattleDefine.isMemoryCollector;
        
        PrintUtils.LogColorFormat("BeginCollector _isMemoryCollector:{0}", BattleDefine.isMemoryCollector);
    }

    /// <summary>
    /// Logs the global flag first, then returns without writing when collection is off, nothing was
    /// collected, a write is in progress or a hero skill preview is running.
    /// </summary>
    public void WriteFile()
    {
        PrintUtils.LogColorFormat("WriteFile _isMemoryCollector:{0}", BattleDefine.isMemoryCollector);
        
        if (!_isMemoryCollector)
            return;
        if (memoryDatas.Count == 0)
            return;
        if (writingFile)
            return;
        if (BattleDefine.isHeroSkillPreview)
            return;

        writingFile = true;
        PrintUtils.LogFormat("共有多少帧[{0}]-[{1}]", memoryDatas.Count, maxFrame);

        StringBuilder strBuilder = new StringBuilder();
        // The Special run type records a fixed text instead of ctx.ResVersion.
        if (BattleDefine.RUN_TYPE == BattleDefine.RunType.Special)
            strBuilder.AppendFormat("ResVersion:{0}\n", "Server Side");
        else
            strBuilder.AppendFormat("ResVersion:{0}\n", ctx.ResVersion);
        // This seed is read at write time, after the frames were collected; each frame's own seed
        // is in randomSeed.
        strBuilder.AppendFormat("Seed:{0}\n", BattleDefine.random.randSeed);
        strBuilder.Append("{\n");

        // Frame numbers start at 1, so a snapshot stored under frame 0 is never written.
        for (int frame = 1; frame <= maxFrame; frame++)
        {
            MemoryCollectInfo data;
            if (memoryDatas.TryGetValue(frame, out data))
            {
                // Each frame is built in its own builder and appended whole.
                StringBuilder strBuilder2 = new StringBuilder();
                strBuilder2.AppendFormat("    \"{0}\".\n", frame);

                strBuilder2.Append("    {\n");
                strBuilder2.AppendFormat("        \"randomSeed\":{0},\n", data.randomSeed);
                strBuilder2.AppendFormat("        \"entityNum\":{0},\n", data.entityNum);
                strBuilder2.AppendFormat("        \"1hp\":{0},\"2hp\":{1},\n", data.hp1, data.hp2);

                strBuilder2.Append("        \"entitys\":\n");
                foreach (MemoryEntityData info in data.entityDatas)
                {
                    int id = info.id;
                    strBuilder2.AppendFormat("          \"entityId\":{0},\"baseId\":{1},\"entityType\":{2},\"subType\":{3},\"curGrid\":{4},", id, info.baseId, info.entityType, info.subType, info.curGrid);
                    strBuilder2.AppendFormat("\"x\":{0},\"y\":{1},\"z\":{2},", info.posX, info.posY, info.posZ);
                    strBuilder2.AppendFormat("\"forward\":({0},{1},{2}),", info.forwardX, info.forwardY, info.forwardZ);
                    strBuilder2.AppendFormat("\"frameTargetPos\":({0},{1},{2}),", info.ftposX, info.ftposY, info.ftposZ);
                    strBuilder2.AppendFormat("\"lastingTime\":{0},\"isDelayRemove\":{1},\"delayRemoveTime\":{2},", info.lastingTime, info.isDelayRemove, info.delayRemoveTime);
                    strBuilder2.AppendFormat("\"groupIndex\":{0},\"step\":{1},\"hp\":{2},", info.groupIndex, info.step, info.hp);
                    // Hero control entries are written only for monsters that have any, on the
                    // same line as the entity fields.
                    if (info.entityType == BattleDefine.EntityType.monster && info.heroControls.Count > 0)
                    {
                        strBuilder2.AppendFormat("\"heroControls\":{0},\n", info.heroControls.Count);
                        foreach (MemoryHeroControlData heroControl in info.heroControls)
                        {
                            strBuilder2.AppendFormat("\"groupIndex\":{0},\"baseId\":{1},\"addLayerNum\":{2},\"controlTime\":{3},\"controlWaitTime\":{4},\"deltaTime\":{5},\"addResistNum\":{6}", heroControl.groupIndex, heroControl.baseId, heroControl.addLayerNum, heroControl.controlTime, heroControl.controlWaitTime, heroControl.deltaTime, heroControl.addResistNum);
                        }
                    }
                    // Skill and target fields close every entity line; for entities from
                    // entityList they keep their defaults.
                    strBuilder2.AppendFormat("\"relSkillId\":{0},\"relEntityId\":{1},\"skillId\":{2},\"skillLev\":{3},\"targetId\":{4},\"targetX\":{5},\"targetY\":{6},\"targetZ\":{7}\n", info.relSkillId, info.relId, info.skillId, info.skillLev, info.targetId, info.targetX, info.targetY, info.targetZ);
                }

                strBuilder2.AppendFormat("        \"buffNum\":{0},\n", data.buffDatas.Count);
                strBuilder2.Append("        \"buffs\":\n");

                foreach (MemoryBuffData buff in data.buffDatas)
                {
                    strBuilder2.AppendFormat("          \"id\":{0},\"buffId\":{1},\"entityId\":{2}\n", buff.id, buff.buffId, buff.entityId);
                }

                strBuilder2.AppendFormat("        \"passiveNum\":{0},\n", data.passiveDatas.Count);
                strBuilder2.Append("        \"passives\":\n");

                foreach (MemoryPassiveData passive in data.passiveDatas)
                {
                    strBuilder2.AppendFormat("          \"id\":{0},\"passiveId\":{1},\"entityId\":{2},\"existCond\":{3},\"condRealTime\":{4}\n", passive.id, passive.passiveId, passive.entityId, passive.existCond, passive.condRealTime);
                }

                strBuilder2.AppendFormat("        \"skillTreeNum\":{0},\n", data.skillTreeDatas.Count);
                strBuilder2.Append("        \"skillTrees\":\n");
                foreach (MemorySkillTreeData skillTree in data.skillTreeDatas)
                {
                    strBuilder2.AppendFormat("          \"baseId\":{0},\"relEntityId\":{1},\"firstEntityId\":{2},\"skillId\":{3},\"skillLev\":{4} \n", skillTree.baseId, skillTree.relEntityId, skillTree.firstEntityId, skillTree.skillId, skillTree.skillLev);
                }

                strBuilder2.AppendFormat("        \"actionSkillNum\":{0},\n", data.arySkills.Count);
                strBuilder2.Append("        \"actionSkill\":\n");
                foreach (MemorySkillData skillData in data.arySkills)
                {
                    strBuilder2.AppendFormat("          \"baseId\":{0},\"relEntityId\":{1},\"skillId\":{2},\"skillLev\":{3},\"cd\":{4},\"iterval\":{5},\"waitTime\":{6}, \"coolingTime\":{7}, \"lastResetCDFrame\":{8} \n",
                        skillData.bindEntityBaseId, skillData.bindEntityId, skillData.skillId, skillData.skillLev, skillData.cd, skillData.interval, skillData.waitTime, skillData.coolingTime, skillData.lastResetCDFrame);
                }

                // The op section is left out when no list was stored for the frame or the list is
                // empty.
                if (opDatas.TryGetValue(frame, out List<BattleBaseFrameAction> aryOp))
                {
                    if (aryOp.Count > 0)
                    {
                        strBuilder2.AppendFormat("        \"opNum\":{0},\n", aryOp.Count);
                        strBuilder2.Append("        \"op\":\n");

                        foreach (var op in aryOp)
                        {
                            // Each op prints its frameAction followed by a reflected field dump
                            // such as { a=1, b=true }.
                            strBuilder2.AppendFormat("          \"op\":{0} {1}\n", op.frameAction, DumpFrameAction(op));
                        }
                    }
                }

                // A frame with no logged random values still gets randomNum 0 and an empty
                // section.
                BattleHelper.logRandomValue.TryGetValue(frame, out var list);
                list = list ?? new List<RandomDumpInfo>();
                strBuilder2.AppendFormat("        \"randomNum\":{0},\n", list.Count);
                strBuilder2.Append("        \"random\":\n");
                foreach (var l in list)
                {
                    strBuilder2.AppendFormat("          \"value\":{0}\n", l.value);
                }

                strBuilder2.Append("    },\n");
                strBuilder.Append(strBuilder2);

                strBuilder2 = null;
            }
            else
            {
                // A gap logs an error and writes nothing for that frame, so the file skips it.
                PrintUtils.LogErrorFormat("无法找到第[{0}]帧的数据", frame);
            }
        }

        strBuilder.Append("}");
        strBuilder.Append("<<Frame End>>");

        if (UtilsIO.Exists("d./frame.json"))
        {
            UtilsIO.Delete("d./frame.json");
        }

        int groupIndex = Facade.GetProxy<BattlePvpProxy>().groupIndex;
        // Watching shifts the index by 10: watching as group 2 writes frame12.json, playing as
        // group 1 writes frame1.json.
        int fileIndex = BattleDefine.isWatchBattle ? groupIndex + 10 : groupIndex;

        string filePath = string.Format("d:/frame{0}.json", fileIndex);
        // Any earlier file is deleted so the append below leaves only this dump.
        if (UtilsIO.Exists(filePath))
        {
            UtilsIO.Delete(filePath);
        }

        UtilsIO.AppendAllText(filePath, strBuilder.ToString());
        PrintUtils.Log("UtilsIO.WriteAllText Completed");
        strBuilder = null;
        // Clearing both stores and calling EndCollector means later Collector and CollectorOp
        // calls record nothing until BeginCollector runs again.
        memoryDatas.Clear();
        opDatas.Clear();
        writingFile = false;
        EndCollector();
    }

    /// <summary>
    /// Stores the frame's operation list, replacing any list already stored for that frame.
    /// </summary>
    public void CollectorOp(int frame, List<BattleBaseFrameAction> aryActions)
    {
        if (!_isMemoryCollector)
            return;
        opDatas[frame] = aryActions;
    }

    //dump 帧操作，方便出问题直接比对序列化后内容
    private static string DumpFrameAction(BattleBaseFrameAction action)
    {
        // Formats all instance fields as { name=value, ... } with ', ' between pairs; a null
        // action gives {}.
        if (action == null)
            return "{}";

        var sb = new StringBuilder();
        sb.Append("{ ");

        // Fields are looked up by the action's runtime type, so each subclass dumps its own
        // fields.
        var fields = GetFrameActionFields(action.GetType());
        for (int i = 0; i < fields.Length; i++)
        {
            var field = fields[i];
            var strValue = FormatFieldValue(field.GetValue(action));

            sb.AppendFormat("{0}={1}", field.Name, strValue);
            if (i < fields.Length - 1)
                sb.Append(", ");
        }

        sb.Append(" }");
        return sb.ToString();
    }
    /// <summary>
    /// Fills the cache on the first request for a type and returns the cached array afterwards.
    /// </summary>
    private static System.Reflection.FieldInfo[] GetFrameActionFields(System.Type type)
    {
        if (frameActionFieldCache.TryGetValue(type, out var cached))
            return cached;

        var fs = type.GetFields(DumpFieldBindingFlags);
        var list = new List<System.Reflection.FieldInfo>(fs.Length);
        for (int i = 0; i < fs.Length; i++)
        {
            // 只 dump 实例字段
            if (fs[i].IsStatic)
                continue;
            list.Add(fs[i]);
        }

        var result = list.ToArray();
        frameActionFieldCache[type] = result;
        return result;
    }
    /// <summary>
    /// Turns a field value into text. Null becomes null, strings go in double quotes and bools
    /// become true or false. Enums show number then name, e.g. 3(Move) for a member Move with value
    /// 3. Lists become [a, b] with each item formatted the same way, nested lists included, and
    /// anything else uses ToString.
    /// </summary>
    private static string FormatFieldValue(object value)
    {
        if (value == null)
            return "null";

        if (value is string sv)
            return "\"" + sv + "\"";

        if (value is bool bv)
            return bv ? "true" : "false";

        if (value is Enum ev)
            return string.Format("{0}({1})", Convert.ToInt32(ev), ev);

        // Any IList, arrays included, is written element by element.
        if (value is System.Collections.IList list)
        {
            var sb = new StringBuilder();
            sb.Append("[");
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(FormatFieldValue(list[i]));
                if (i < list.Count - 1)
                    sb.Append(", ");
            }

            sb.Append("]");
            return sb.ToString();
        }

        return value.ToString();
    }


    /// <summary>
    /// Builds a complete snapshot of the current logic frame and stores it; runs only while the
    /// global flag is on, independent of the cached copy.
    /// </summary>
    public void Collector()
    {
        if (!BattleDefine.isMemoryCollector)
            return;

        int frame = BattleDefine.logicFrame;
        maxFrame = frame;
        MemoryCollectInfo info = new MemoryCollectInfo();
        BattleEntityProxy entityProxy = Facade.GetProxy<BattleEntityProxy>();
        BattlePvpProxy pvpProxy = Facade.GetProxy<BattlePvpProxy>();
        info.randomSeed = BattleDefine.random.randSeed;
        // entityNum counts only entityList; attack entities are added to entityDatas below but not
        // to this count.
        info.entityNum = entityProxy.entityList.Count;
        // hp1 is the self life when the local group index is 1 and the enemy life otherwise, so
        // hp1 follows group 1 from either side.
        if (pvpProxy.groupIndex == 1)
        {
            info.hp1 = pvpProxy.GetSelfLife();
            info.hp2 = pvpProxy.GetEnemyLife();
        }
        else
        {
            info.hp1 = pvpProxy.GetEnemyLife();
            info.hp2 = pvpProxy.GetSelfLife();
        }
        info.entityDatas = new List<MemoryEntityData>();
        info.buffDatas = new List<MemoryBuffData>();
        info.passiveDatas = new List<MemoryPassiveData>();
        info.skillTreeDatas = new List<MemorySkillTreeData>();
        info.arySkills = new List<MemorySkillData>();


        foreach (var entityData in entityProxy.entityList.Items())
        {
            BattleBaseEntity entity = entityData.Value;
            MemoryEntityData memData = new MemoryEntityData();
            var pos = entity.GetPos();
            memData.id = entity.entityData.id;
            memData.posX = pos.x;
            memData.posY = pos.y;
            memData.posZ = pos.z;

            VInt3 target = entity.GetFrameTargetPos();
            memData.ftposX = target.x;
            memData.ftposY = target.y;
            memData.ftposZ = target.z;

            VInt3 forward = entity.GetForward();
            memData.forwardX = forward.x;
            memData.forwardY = forward.y;
            memData.forwardZ = forward.z;

            memData.hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            memData.groupIndex = entity.entityData.groupIndex;
            memData.baseId = entity.entityData.baseId;
            memData.entityType = entity.entityData.entityType;
            memData.subType = entity.entityData.subType;
            memData.curGrid = entity.curGrid;

            memData.step = entity.entityData.step;

            // Each entity's action skills go into the frame-wide arySkills list, not into the
            // entity record.
            foreach (GeometryEntitySkill skill in entity.actionSkills.Items())
            {
                MemorySkillData skillData = new MemorySkillData();
                skillData.skillId = skill.skillId;
                skillData.skillLev = skill.skillLev;
                skillData.bindEntityId = skill.bindEntity.entityData.id;
                skillData.bindEntityBaseId = skill.bindEntity.entityData.baseId;
                skillData.lastResetCDFrame = skill.lastResetCDFrame;
                skillData.cd = skill.GetCoolingTime();
                skillData.interval = skill.GetIntervalTime();
                skillData.waitTime = skill.waitTime;
                skillData.coolingTime = skill.coolingTime;
                info.arySkills.Add(skillData);
            }

            memData.heroControls = new List<MemoryHeroControlData>();
            if (entity.IsMonster())
            {
                // Monster entities are cast to BattleNpcEntity. Its hero control map, keyed by
                // group index then baseId, is flattened into one record per pair.
                var dicHeroControl = ((BattleNpcEntity) entity).dicGroupIndexHeroControlData;

                if (dicHeroControl != null)
                {
                    foreach (var aItem in dicHeroControl)
                    {
                        int groupIndex = aItem.Key;
                        var dicNpcId = aItem.Value;
                        foreach (var elem in dicNpcId.Items())
                        {
                            int baseId = elem.Key;
                            var heroControlElem = elem.Value;
                            MemoryHeroControlData heroControl = new MemoryHeroControlData();
                            heroControl.groupIndex = groupIndex;
                            heroControl.baseId = baseId ;
                            heroControl.controlTime = heroControlElem.controlTime;
                            heroControl.controlWaitTime = heroControlElem.controlWaitTime;
                            heroControl.deltaTime = heroControlElem.deltaTime;
                            heroControl.addResistNum = heroControlElem.addResistNum;
                            heroControl.addLayerNum = heroControlElem.addLayerNum;
                            memData.heroControls.Add(heroControl);
                        }
                    }
                }
            }

            info.entityDatas.Add(memData);
        }

        // Attack entities get skill and target details but no hp, which stays at its default.
        foreach (var entityData in entityProxy.atkEntityList.Items())
        {
            BattleBaseAtkEntity entity = entityData.Value;
            MemoryEntityData memData = new MemoryEntityData();
            
            var pos = entity.GetPos();
            memData.id = entity.entityData.id;
            memData.posX = pos.x;
            memData.posY = pos.y;
            memData.posZ = pos.z;

            VInt3 target = entity.GetFrameTargetPos();
            memData.ftposX = target.x;
            memData.ftposY = target.y;
            memData.ftposZ = target.z;

            VInt3 forward = entity.GetForward();
            memData.forwardX = forward.x;
            memData.forwardY = forward.y;
            memData.forwardZ = forward.z;

            memData.groupIndex = entity.entityData.groupIndex;
            memData.baseId = entity.entityData.baseId;
            memData.entityType = entity.entityData.entityType;
            memData.subType = entity.entityData.subType;
            int relSkillId = entity.GetStateInt(BattleDefine.EntityState.rel_skill);
            memData.relSkillId = relSkillId;
            memData.relId = entity.entityData.relId;
            memData.skillId = entity.entityData.skillId;
            memData.skillLev = entity.entityData.skillLev;
            memData.targetId = entity.entityData.targetId;
            memData.curGrid = entity.curGrid;
            // Lasting and delayed-removal values exist only on line track attack entities; other
            // attack entities keep defaults.
            if (entity is BattleLineTrackAtkEntity trackEntity)
            {
                memData.lastingTime = trackEntity.lastingTime;
                memData.isDelayRemove = trackEntity.isDelayRemove;
                memData.delayRemoveTime = trackEntity.delayRemoveTime;
            }

            // Target coordinates come from the target entity's lastPos when that entity still
            // exists; an explicit targetPos, when set, then overwrites them.
            if (memData.targetId > 0)
            {
                BattleBaseEntity targetEntity = entityProxy.GetEntity(memData.targetId);
                if (targetEntity != null)
                {
                    memData.targetX = targetEntity.lastPos.x;
                    memData.targetY = targetEntity.lastPos.y;
                    memData.targetZ = targetEntity.lastPos.z;
                }
            }

            if (entity.entityData.targetPos != null)
            {
                memData.targetX = entity.entityData.targetPos.x;
                memData.targetY = entity.entityData.targetPos.y;
                memData.targetZ = entity.entityData.targetPos.z;
            }

            info.entityDatas.Add(memData);
        }

        foreach (var moffBase in entityProxy.buffList.Items())
        {
            BuffBase buff = moffBase.Value;
            MemoryBuffData buffData = new MemoryBuffData();
            buffData.id = buff.id;
            buffData.buffId = buff.buffId;
            // Buffs with no bound entity are recorded with entityId 0.
            buffData.entityId = 0;
            if (buff.bindEntity != null)
                buffData.entityId = buff.bindEntity.entityData.id;

            info.buffDatas.Add(buffData);
        }

        foreach (var passiveData in entityProxy.passiveList.Items())
        {
            Passive passive = passiveData.Value;
            MemoryPassiveData buffData = new MemoryPassiveData();
            buffData.id = passive.id;
            buffData.passiveId = passive.passiveId;
            buffData.entityId = 0;
            buffData.entityId = passive.bindEntity.entityData.id;
            // condRealTime is filled only when a condition exists; otherwise it keeps its default.
            buffData.existCond = passive.condition != null;
            if (passive.condition != null)
            {
                buffData.condRealTime = passive.condition.realTime;
            }

            info.passiveDatas.Add(buffData);
        }

        foreach (var tree in entityProxy.skillList.Items())
        {
            BTree skillTree = tree.Key;
            // Only skill trees that are not deleted, have started, started on a frame before the
            // current one and have input are recorded.
            if (skillTree.isDelete == false && skillTree.isStart && BattleDefine.logicFrame > skillTree.frame &&
                skillTree.input != null)
            {
                MemorySkillTreeData skillTreeData = new MemorySkillTreeData();
                skillTreeData.baseId = skillTree.baseId;
                skillTreeData.relEntityId = skillTree.input.relEntityId;
                skillTreeData.skillId = skillTree.input.skill.skillId;
                skillTreeData.skillLev = skillTree.input.skill.skillLev;
                skillTreeData.firstEntityId = skillTree.input.firstEntityId;
                info.skillTreeDatas.Add(skillTreeData);
            }
        }

        memoryDatas[frame] = info;
    }

    /// <summary>
    /// Turns off both the global flag and the cached copy, which stops Collector, CollectorOp and
    /// WriteFile.
    /// </summary>
    public void EndCollector()
    {
        BattleDefine.isMemoryCollector = false;
        _isMemoryCollector = BattleDefine.isMemoryCollector;
    }

    /// <summary>
    /// Joins the stack frames into one line that starts with six spaces. It skips frames with no
    /// method, types with no namespace and types in System or UnityEngine namespaces. Each kept
    /// frame becomes Class.Method:line followed by spaces.
    /// </summary>
    private static string CaptureLastFunctionName(StackTrace stackTrace)
    {
        var stackTraces = stackTrace.GetFrames();
        var stackStr = "      ";
        for (int i = 0; i < stackTraces.Length; i++)
        {
            var statckFrame = stackTraces[i];
            var methodBase = statckFrame.GetMethod();
            if (methodBase == null)
                continue;

            var classType = methodBase.DeclaringType;
            if (classType == null
                || classType.Namespace == null // 匿名类型
                || classType.Namespace.StartsWith("System")
                || classType.Namespace.StartsWith("UnityEngine"))
                continue;

            var className = classType.Name;
            var funcName = methodBase.Name;
            // The line number is 0 when the frame carries no file information.
            int lines = statckFrame.GetFileLineNumber();
            // A method name such as <Run>b__0 is cut to the text between the first angle brackets,
            // here Run.
            if (funcName.Contains("<") && funcName.Contains(">"))
            {
                funcName = funcName.Split('<', '>')[1];
            }

            stackStr += $"{className}.{funcName}:{lines}       ";
        }

        return stackStr;
    }
}
}
