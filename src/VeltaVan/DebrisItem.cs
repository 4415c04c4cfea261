/*
 * A fragment item tagged DebrisItem and created with PickUp set to true, unlike the elemental
 * items.
 */
namespace VeltaVan
{
    using DG.Tweening;
    using VeltaVan;
    using UnityEngine;

    public class DebrisItem : ItemBase
    {
        public DebrisItem(SGItem item, HasLandBase hasLand) : base(item, hasLand)
        {
            EntityType = EntityType.DebrisItem;
            PickUp = true;
        }
    }
}
