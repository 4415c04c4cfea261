/*
 * A soil item tagged SoilBall and created with PickUp false; Grass refuses it in every case.
 */
using DG.Tweening;
using VeltaVan;
using UnityEngine;

namespace VeltaVan
{
    public class SoilItem : ItemBase
    {
        public SoilItem(SGItem item, HasLandBase hasLand) : base(item, hasLand)
        {
            EntityType = EntityType.SoilBall;
            m_PickUp = false;
        }
    }
}
