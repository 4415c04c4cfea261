/*
 * Companion character: character data plus the Girl entity type.
 */
using UnityEngine;

namespace VeltaVan
{
    public class Girl : CharacterBase
    {
        public Girl(SGCharacter character, HasLandBase hasLand) : base(character, hasLand)
        {
            this.EntityType=EntityType.Girl;
        }
    }
}
