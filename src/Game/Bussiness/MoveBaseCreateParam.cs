/*
 * Settings handed to MoveBase.Create; LineMove reads the speed, time, scale and target fields,
 * ParabolaMove the speed and the begin, center and target positions.
 */
using UnityEngine;

namespace Game.Bussiness
{
//移动创建参数
public class MoveBaseCreateParam
{
    public VInt3 targetPos;
    public int speed;
    public int time;
    public int height;
    public int targetGrid;
    public float startScale;
    public float endScale;
    public float heightChangeScale;
    public VInt3 beginPos;
    public VInt3 centerPos;
}
} // namespace Game.Bussiness
