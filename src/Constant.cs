using UnityEngine;

/// <summary>
/// Fixed values of the game.
/// </summary>
public static class Constant
{
    public static class Game
    {
        /// <summary>
        /// Local positions of the guide frame for the guide steps with LandID -1, -2 and -3: the
        /// orb slots, the skip button and the fight button.
        /// </summary>
        public static readonly Vector3 UIPOS1 = new Vector3(-700f, -380f, 0f);
        public static readonly Vector3 UIPOS2 = new Vector3(560f, -380f, 0f);
        public static readonly Vector3 UIPOS3 = new Vector3(760f, -380f, 0f);
    }
}
