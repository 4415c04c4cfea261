/*
 * A wall tile that blocks everything: a monster turns, the player jumps, any other mover gets
 * None, and StopMove, StopLay and StopLayDown all return false.
 */
using VeltaVan;
using UnityEngine;

namespace DefaultNamespace
{
	public class Wall : LandBase
	{
		public Wall(SGLand land) : base(land)
		{
			EntityType = EntityType.Wall;
		}

		public override bool StopMove(CharacterBase character)
		{
			
			if (character.EntityType == EntityType.Monster)
			{
				character.SetCharactorState(CharactorState.Turn);
				return false;
			}
			else if (character.EntityType == EntityType.Player)
			{
				character.SetCharactorState(CharactorState.Jump);
				return false;
			}
			character.SetCharactorState(CharactorState.None);
			return false;

		}

		public override bool StopLayDown(ItemBase item)
		{
			return false;
		}

		public override bool StopLay(ItemBase item)
		{
			return false;
		}
	}
}
