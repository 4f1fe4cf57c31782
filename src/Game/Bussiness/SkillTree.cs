/*
 * Adds a render pass to BTree that forwards the frame delta and the interpolation factor to the
 * root node.
 */
namespace Game.Bussiness
{
    public class SkillTree : BTree
    {
        public void UpdateRender(float delta, float frameLerp)
        {
            root.UpdateRender(delta, frameLerp);
        }
    }
}
