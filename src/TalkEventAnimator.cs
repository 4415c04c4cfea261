/*
 * Each TalkEvent holds one, and calls PlayTalkAnimation as a new line comes up. The talk data give a
 * line no animation beyond what TalkPageView already shows (the name, the typed text and the CG
 * artwork), so there is nothing more to play.
 */
public class TalkEventAnimator
{
    public void PlayTalkAnimation()
    {
    }
}
