/*
 * On entering its animator state, shows the configured sprite, starts a 0.5 second DOTween fade to
 * full opacity and turns the Animator off so it no longer drives the renderer. Nothing happens
 * when the sprite or the SpriteRenderer is missing.
 */
using DG.Tweening;
using UnityEngine;
namespace VeltaVan
{
    public class ItemBeginAnimatorStateControl : StateMachineBehaviour
    {
        [SerializeField]
        private Sprite m_currentSprite;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            SpriteRenderer sprite = animator.GetComponent<SpriteRenderer>();
            if (m_currentSprite == null)
            {
                return;
            }
            if (sprite == null)
            {
                return;
            }
            animator.GetComponent<SpriteRenderer>().sprite = m_currentSprite;
            sprite.DOFade(1, 0.5f);
            animator.enabled = false;
        }

    }
}
