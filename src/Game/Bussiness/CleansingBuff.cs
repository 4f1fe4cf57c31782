/*
 * Removes buffs from the bound entity when executed. Each string in the "类型" list picks a group:
 * "中毒", "点燃", "减速" and "易伤" remove buffs of spec types 1, 3, 2 and 4, and any other string removes
 * buffs of plain types 1 and 2 through GetSameTypeBuff. Separately, "清除Debuff" set to "是" removes
 * all debuffs.
 */
namespace Game.Bussiness
{
    public class CleansingBuff : BuffBase
    {
        protected override bool OnExecute()
        {
            if (ExistsParam("类型"))
            {
                foreach (var item in GetStringList("类型"))
                {
                    if (item == "中毒")
                    {
                        var buffs = bindEntity.GetSameSpecTypeBuff(bindEntity.entityData.id, 1);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                            // For spec type 1, the buffs named in each removed buff's append_buffs
                            // are removed too, when present on the entity.
                            if (buff.config.append_buffs.Length != 0)
                            {
                                foreach (var appdbuffid in buff.config.append_buffs)
                                {
                                    var appdbuff = bindEntity.GetBuffById(appdbuffid);
                                    if (appdbuff != null)
                                        appdbuff.SetRemove();
                                }
                            }
                        }
                    }
                    else if (item == "点燃")
                    {
                        var buffs = bindEntity.GetSameSpecTypeBuff(bindEntity.entityData.id, 3);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                        }
                    }
                    else if (item == "减速")
                    {
                        var buffs = bindEntity.GetSameSpecTypeBuff(bindEntity.entityData.id, 2);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                        }
                    }
                    else if (item == "易伤")
                    {
                        var buffs = bindEntity.GetSameSpecTypeBuff(bindEntity.entityData.id, 4);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                        }
                    }
                    else
                    {
                        // Unmatched strings fall back to plain buff types 1 and 2 rather than spec
                        // types.
                        var buffs = bindEntity.GetSameTypeBuff(bindEntity.entityData.id, 1);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                        }
                        buffs = bindEntity.GetSameTypeBuff(bindEntity.entityData.id, 2);
                        foreach (var buff in buffs)
                        {
                            buff.SetRemove();
                        }
                    }
                }
            }
            // Runs after the list, so both parameters can apply in one execute.
            if (ExistsParam("清除Debuff") && GetString("清除Debuff") == "是")
            {
                bindEntity.RemoveAllDebuff();
            }

            // Returns true whether or not anything was removed.
            return true;
        }
    }
}
