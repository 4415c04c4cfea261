/*
 * A trap tile that ends the move of any character stepping onto it while it is empty. A soil ball
 * placed on an empty trap fills it: the item and the tile are both marked as sustained, and after
 * that the trap refuses every further item. In scene 7 each fill increments GameRoot.Counter, and
 * once the count reaches 3 an achievement is unlocked. The sprite changes from the normal trap
 * image to the filled floor image when a soil ball is placed.
 */
using VeltaVan;
using UnityEngine;

namespace DefaultNamespace
{
	public class Trap : HasLandBase
	{
		bool m_Enable;

		public Trap(SGLand land) : base(land)
		{
			EntityType = EntityType.Trap;
		}

		public override void MouseDown()
		{
			base.MouseDown();
			Log.Info("Trap");
		}
		
		/// <summary>
		/// Whenever the trap has an occupant, the result is true unless an inner branch returns
		/// false; a soil ball occupant makes the character walk on.
		/// </summary>
		public override bool StopMove(CharacterBase character)
		{
			if (!HasEnity)
			{
				
				character.SetCharactorState(CharactorState.ShutdownProccess);
				return true;
			}

			if (m_OnEntity.EntityType == EntityType.SoilBall)
			{
				character.SetCharactorState(CharactorState.Walk);
			}
			else if (character.EntityType == EntityType.Monster)
			{
				if (GetOnEntity().EntityType == EntityType.Player)
				{
					character.SetCharactorState(CharactorState.EnemyShutDown);
					return true;
				}
				else if (GetOnEntity().EntityType == EntityType.Monster)
				{
					character.SetCharactorState(CharactorState.Turn);
					return false;
				}
				
			}
			else if (character.EntityType == EntityType.Player)
			{
				if (GetOnEntity().EntityType == EntityType.Monster)
				{
					character.SetCharactorState(CharactorState.ShutdownProccess);
					return true;
				}
			}

			return true;
			

		}

		/// <summary>
		/// IsSustain is checked first, so once a soil ball has filled the trap every later
		/// placement is refused.
		/// </summary>
		public override bool StopLayDown(ItemBase item)
		{
			if (IsSustain)
			{
				return false;
			}

			if (!HasEnity && item.EntityType == EntityType.SoilBall)
			{
				item.Sustain = true;
				IsSustain = true;
				
				//解锁特殊成就
				if (GameRoot.Instance.GetSceneId == 7)
				{
					// Counter starts at 0 in GameRoot.Awake, so the third fill in scene 7 unlocks
					// the achievement, and each later fill calls the unlock again.
					if (++GameRoot.Instance.Counter>=3)
					{
						AchivementManager.Instance.UnlockAchivement("NEW_ACHIEVEMENT_1_22");
					}
						
						
				}
				
				return true;
			}


			return false;
		}

		/// <summary>
		/// Uses the same conditions as StopLayDown without changing state or the counter.
		/// </summary>
		public override bool StopLay(ItemBase item)
		{
			
			if (IsSustain)
			{
				return false;
			}
			if (!HasEnity && item.EntityType == EntityType.SoilBall)
			{
				return true;
			}

			return false;
		}

		public override void SetNormalSprite()
		{
			this.SetSprite(ResourceLoadManager.Instance.ResourceLoadSprite("Map/", "TrapLand"));
		}

		/// <summary>
		/// Only a soil ball swaps the sprite; other items leave the current image.
		/// </summary>
		public override void NormalSpriteCutEffect(ItemBase item)
		{
			if (item.EntityType == EntityType.SoilBall)
			{
				this.SetSprite(ResourceLoadManager.Instance.ResourceLoadSprite("Map/", "TrapFloorLand"));
			}
		}
	}
}
