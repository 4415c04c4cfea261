/*
 * Marks an object that takes part in showing a dialogue; TalkManager keys its show components by
 * it.
 */
using UnityEngine;

public class TalkShow : MonoBehaviour
{
}
