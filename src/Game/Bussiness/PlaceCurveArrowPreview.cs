/*
 * Provides a shared singleton with OnCreate, a Preview taking a start and a target position, and
 * PreviewClose; its __delete only forwards to BaseClass.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class PlaceCurveArrowPreview : BaseClass
    {
        public static PlaceCurveArrowPreview Instance = new PlaceCurveArrowPreview();
        
        public PlaceCurveArrowPreview()
        {
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public void OnCreate()
        {
        }

        public void Preview(Vector3 beginPos, Vector3 targetPos)
        {
        }

        public void PreviewClose()
        {
        }
    }
}
