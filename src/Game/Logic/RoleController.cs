namespace Game.Logic
{
    /// <summary>The controller of a role (a unit with a player or script behind it).</summary>
    public class RoleController : UnitController
    {
    }
}
