/*
 * A water item tagged WaterBall and created with PickUp false; it is the only item an empty Grass
 * tile accepts.
 */
using DG.Tweening;
using VeltaVan;
using UnityEngine.UI;

namespace VeltaVan
{
    public class WaterItem : ItemBase
    {
        public WaterItem(SGItem item, HasLandBase hasLand) : base(item, hasLand)
        {
            EntityType = EntityType.WaterBall;
            m_PickUp = false;
        }
    }
}
