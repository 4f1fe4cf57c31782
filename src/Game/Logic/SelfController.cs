using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Logic
{
    /// <summary>The controller of the player's own role: a click on it makes it the unit that triggered the click.</summary>
    public class SelfController : RoleController, IPointerClickHandler
    {
        public GameObject TriggerUnit { get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            TriggerUnit = gameObject;
        }
    }
}
