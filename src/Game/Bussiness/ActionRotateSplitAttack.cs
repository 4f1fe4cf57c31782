/*
 * Splits a skill into GetBulletNum rotating attack entities spread evenly around its begin
 * position, starting from a random angle. Each entity starts a short fixed distance out along its
 * direction, heads for a point at the node's distance, and is added to battleEntityProxy on the
 * next frame.
 */
namespace Game.Bussiness
{
    public class ActionRotateSplitAttack : BNodeAction
    {
        /// <summary>
        /// Spawns every entity in one update and succeeds.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            var skill = input.skill;

            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int splitNum = skill.GetBulletNum();

            // Spawn offset from the begin position, in the same units as the node's distance
            // param.
            int distance = 10;
            VInt3 beginPos = skill.GetBeginPos();

            // Angle step between entities in degrees; for example, 4 bullets give 90.
            int splitAngle = IntMath.Divide(360, splitNum);
            // A random angle from BattleHelper.Random(1, 90) rotates the unit vector (0, 1000)
            // first. The loop rotates once more before each entity, so entity i points at angle +
            // i * splitAngle.
            int angle = BattleHelper.Random(1, 90);

            tempDir.Set(0, 1000);
            IntMath.VecRotationMatrix(tempDir, angle, tempDir);

            for (int i = 1; i <= splitNum; i++)
            {
                RotateSplitAtkEntityData entityData = new RotateSplitAtkEntityData();
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(entity.entityData.groupIndex);
                entityData.group = entity.entityData.group;
                entityData.groupIndex = entity.entityData.groupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.beginPos = VInt3.Pop(0, 0, 0);
                entityData.targetPos = VInt3.Pop(0, 0, 0);

                IntMath.VecRotationMatrix(tempDir, splitAngle, tempDir);
                // The 2D direction maps onto x and z, with y set to 0.
                tempVInt3Dir.Set(tempDir.x, 0, tempDir.y);
                VInt3 dir = tempVInt3Dir.NormalizeTo(distance);
                entityData.beginPos = beginPos + dir;

                dir = tempVInt3Dir.NormalizeTo(GetInt("distance"));
                entityData.targetPos = beginPos + dir;

                SkillRelTransInfo transInfo = new SkillRelTransInfo();
                transInfo.posX = entityData.beginPos.x;
                // The transform's y comes from the begin position, since the direction has no y
                // part.
                transInfo.posY = beginPos.y;
                transInfo.posZ = entityData.beginPos.z;
                transInfo.dirX = tempDir.x;
                transInfo.dirZ = tempDir.y;
                entityData.transInfo = transInfo;

                BattleRotateSplitAtkEntity atkEntity = new BattleRotateSplitAtkEntity(entityData);
                atkEntity.nodeParam = param;
                atkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                atkEntity.InitAttr("add_move_speed", 0);

                atkEntity.Create();

                battleEntityProxy.AddAtkEntityNextFrame(entityData.id, atkEntity);
            }
        }

        /// <summary>
        /// Static scratch vectors shared by every instance. Attack overwrites tempDir at the start
        /// of each call before reading it.
        /// </summary>
        private static VInt2 tempDir = new VInt2(0, 0);
        private static VInt3 tempVInt3Dir = new VInt3(0, 0, 0);
    }
}
