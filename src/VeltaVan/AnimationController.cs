/*
 * Declares an empty AnimationController class with no members.
 */
using UnityEngine;

namespace VeltaVan
{
    public class AnimationController
    {

    }
}
