/*
 * A fire item tagged FireBall and created with PickUp false; Grass accepts it onto water.
 */
using DG.Tweening;
using VeltaVan;
using UnityEngine;

namespace VeltaVan
{
    public class FireItem : ItemBase
    {
        public FireItem(SGItem item, HasLandBase hasLand) : base(item, hasLand)
        {
            EntityType = EntityType.FireBall;
            m_PickUp = false;
        }
    }
}
