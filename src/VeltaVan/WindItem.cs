/*
 * A wind item tagged WindBall and created with PickUp false; on Grass it turns a monster standing
 * there.
 */
namespace VeltaVan
{
    using DG.Tweening;
    using VeltaVan;
    using UnityEngine;

    public class WindItem : ItemBase
    {
        public WindItem(SGItem item, HasLandBase hasLand) : base(item, hasLand)
        {
            EntityType = EntityType.WindBall;
            m_PickUp = false;
        }
    }
}
