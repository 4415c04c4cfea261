/*
 * Fills a UI Text either from a localisation ID or from literal text, and refreshes on Label_Event
 * so a language switch updates every label. Setting Key resolves the ID through
 * LocalizationManager. Setting LabelText switches the label to literal text, and no shown code
 * switches it back. Typewriter shows localised text one character more per interval from Update,
 * then calls a callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Text))]
public class Label : MonoBehaviour
{
    [SerializeField]
    private int ID;
    private string m_Text;
    Text text;
    private Coroutine coroutine;
    /// <summary>
    /// Editor changes to the serialized ID are applied at once through the Key setter.
    /// </summary>
    public void OnValidate()
    {
        Key = ID;
    }

    public int Key
    {
        set
        {
            ID = value;
            SetText();
        }
    }
    public string LabelText
    {
        set { IsUseKey = false; m_Text = value; SetText(); }
    }

    public void SetLable(int value, int id)
    {
        // Shows the localised string for value, then a tab and id; text must already have been
        // cached by an earlier SetText.
        text.text = LocalizationManager.Instance.GetText(value) + "\t" + id;
    }

    void Awake()
    {
        SetText();
        EventManager.RegisterEvent(EventTypeName.Label_Event, RefreshLabel);
    }



    private void OnDestroy()
    {
        EventManager.UnRgisterEvent(EventTypeName.Label_Event, RefreshLabel);
    }

    private bool IsUseKey = true;
    void SetText()
    {
        // The Text component is fetched on every call and cached in text for SetLable and the
        // typewriter.
        text = GetComponent<Text>();
        if (LocalizationManager.Instance != null && text != null)
        {
            if (IsUseKey)
            {
                text.text = LocalizationManager.Instance.GetText(ID);
            }
            else
            {
                text.text = m_Text;
            }

        }
    }

    public void Stop()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        isTypewriter = false;
    }

 

    public void Typewriter(int ContentID, System.Action CompeletCallBack)
    {
        var contentS = LocalizationManager.Instance.GetText(ContentID);

        Debug.Log(text.text);
        SetUpContentTypewriter(0.2f, contentS, CompeletCallBack);
    }

    private IEnumerator SetContentTypewriter(float time, string contentS, System.Action CompeletCallBack)
    {
        int point = 0;
        while (point <= contentS.Length)
        {
            text.text = contentS.Substring(0, point);

            yield return new WaitForSeconds(time);
            //字符索引往后移动
            point++;
        }

        if (CompeletCallBack != null)
        {
            CompeletCallBack();
        }
    }
    float dtime = 0.2f;

    float duringTime;
    private string contentS;

    private System.Action CompeletCallBack;
    private int point;
    private bool isTypewriter;
    /// <summary>
    /// Only resets state; Update does the timing. At a 0.2 second step, a 10-character string takes
    /// 11 steps, about 2.2 seconds, because point runs from 0 through Length.
    /// </summary>
    void SetUpContentTypewriter(float time, string m_contentS, System.Action m_CompeletCallBack)
    {
        dtime = time;
        contentS = m_contentS;
        CompeletCallBack = m_CompeletCallBack;
        isTypewriter = true;

        point = 0;
        text.text = "";
    }

    void Update()
    {
        if (isTypewriter)
        {
            // Each frame either adds deltaTime or, once the interval has passed, shows one more
            // character. Those happen on separate frames, so each step lasts the interval plus one
            // frame.
            if (point <= contentS.Length)
            {
                if (duringTime >= dtime)
                {
                    text.text = contentS.Substring(0, point);
                    point++;
                    duringTime = 0;
                }
                else
                {
                    duringTime += Time.deltaTime;

                }
            }
            else
            {
                if (CompeletCallBack != null)
                {
                    CompeletCallBack();
                    CompeletCallBack = null;
                }
                isTypewriter = false;
            }
        }
    }

    private void RefreshLabel(params object[] option)
    {
        SetText();
    }





}
