/*
 * One rune slot of the rune fragment scene. SpecialGame calls Init with the slot's child index,
 * then shows or hides the slot through SpriteRenderer and its BoxCollider and sets the rune sprite.
 */
using UnityEngine;

public class OnClickDebris : MonoBehaviour
{
    public int Index;

    public SpriteRenderer SpriteRenderer;

    public void Init(int index)
    {
        Index = index;
        SpriteRenderer = GetComponent<SpriteRenderer>();
    }
}
