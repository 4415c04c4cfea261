/*
 * Shows a dialogue line: the speaker name, the text, optional still or Spine artwork, and a
 * next-line marker. OnRefreshUI takes a Talk and a bool. When the bool is true, the line is typed
 * out, and the marker and UIEndTalk wait for the typewriter's callback. Otherwise the full line
 * appears at once with the marker shown immediately. Closing slides the dialogue box to the OTran
 * position.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TalkPageView : PageViewBase
{
    Label RoleNameText;
    Label content;
    Image NextTip;
    Transform MoveTran;

    Transform TragetTran;
    Transform OTran;
    Image CGImage;

    SkeletonGraphic m_skeletonGraphic;

    /// <summary>
    /// The artwork layers and the marker start hidden; MoveTran's children hold the name, the text
    /// and the marker.
    /// </summary>
    public override void Init(params object[] option)
    {
        base.Init(option);
        CGImage= transform.Find("CGPoint/CG").GetComponent<Image>();
        MoveTran = gameObject.transform.Find("MoveTran");
        TragetTran = gameObject.transform.Find("TragetTran");
        OTran = gameObject.transform.Find("OTran");
        RoleNameText = MoveTran.Find("Name").GetComponent<Label>();
        content = MoveTran.Find("Content").GetComponent<Label>();
        NextTip = MoveTran.Find("NextTip").GetComponent<Image>();
        m_skeletonGraphic = transform.Find("CGPoint/CGSpine").GetComponent<SkeletonGraphic>();
        m_skeletonGraphic.enabled = false;
        CGImage.enabled = false;
        NextTip.enabled = false;
    }

    public override void OpenPage()
    {
        base.OpenPage();
        content.Stop();
    }


    protected override void OnRefreshUI(params System.Object[] option)
    {
        base.OnRefreshUI(option);

        NextTip.enabled = false;
        // With no options, only the marker is hidden. option[0] must be a Talk and option[1] a
        // bool.
        if (option != null && option.Length != 0)
        {
            Singletone<TalkManager>.Instance.IsRunTalking = true;
            bool IsCGOpen = (bool)option[1];
            Talk talkContent =(Talk) option[0];

            if (IsCGOpen)
            {
                if (talkContent.isOpenImage)
                {

                    // The still image and the Spine artwork are set independently, so a Talk can
                    // show both; a null asset leaves that layer as it was.
                    if (talkContent.Cg != null)
                    {
                        CGImage.sprite = talkContent.Cg;
                        CGImage.enabled = true;
                    }

                    if (talkContent.CG_SkeletonDataAsset!=null)
                    {
                        talkContent.Play(m_skeletonGraphic);
                        m_skeletonGraphic.enabled = true;
                    }

                }
                else
                {
                    CGImage.enabled = false;
                    m_skeletonGraphic.enabled = false;
                }

                RoleNameText.Key = talkContent.CurrentNpcName ;

                content.Typewriter(talkContent.ContentText, delegate {
                    NextTip.enabled = true;
                    Singletone<TalkManager>.Instance.CurrentTalkEvent.UIEndTalk();
                });              

                FixAniamtion();
            }
            else
            {
                // Stops any running typewriter before the full text is assigned. The artwork
                // layers are left unchanged in this branch.
                content.Stop();
                RoleNameText.Key = talkContent.CurrentNpcName;
                content.Key = talkContent.ContentText; 
                NextTip.enabled = true;
                FixAniamtion();
            }
        }
    }

    private void FixAniamtion()
    {
    }

    public override void ClosePage()
    {
        base.ClosePage();
        MoveTran.DOMove(OTran.position,0.3f);
    }
}
