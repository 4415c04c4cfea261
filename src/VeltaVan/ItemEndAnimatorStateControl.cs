/*
 * When its animator state exits, stops the Animator and hides the SpriteRenderer while leaving the
 * GameObject active, so the item vanishes on leaving that state.
 */
using UnityEngine;
using DG.Tweening;
namespace VeltaVan
{
    public class ItemEndAnimatorStateControl : StateMachineBehaviour
    {
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SpriteRenderer sprite = animator.GetComponent<SpriteRenderer>();
            animator.enabled = false;
            if (sprite != null)
            {
                sprite.enabled = false;
            }
            base.OnStateExit(animator, stateInfo, layerIndex);
        }

   
    }
}
