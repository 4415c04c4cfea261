/*
 * Sets up the rune fragment scene: Start opens the special page, plays the scene music and calls
 * Init. Init walks every child of DebrisParent, calls its OnClickDebris.Init with the child index,
 * and gives it a rune sprite for its slot. A slot is shown and clickable only when the saved
 * debris list has an ID at that index that matches a loaded item. Reset reapplies the same rule to
 * the list Init built, so Init must run before Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVan;
using UnityEngine;

/// <summary>
/// Holds the rune slots of this scene; Instance is set in Awake, so it points at the most recently
/// awakened copy.
/// </summary>
public class SpecialGame : MonoBehaviour
{
    public List<OnClickDebris> ClickDebris;
    public Transform DebrisParent;
    public static SpecialGame Instance;
    List<int> debris;
    private List<SGItem> items;

    public void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        UIManager.Instance.GoPage<SpecialPageView, PageControlBase>(UILayer.TalkLevel);
        AudioManager.Instance.PlayBGM("BGM_Mission12_1");
        Init();
    }

    public void Init()
    {
        ClickDebris = new List<OnClickDebris>();
        debris = SaveLoad.Instance.DebrisIDList;
        // Only items whose Type is 4 count; a saved ID with no match among them hides its slot.
        items = DataToObject<SGItem>.GetDataListForMatch((a) => (a.Type == 4));
        for (int i = 0; i < DebrisParent.childCount; i++)
        {
            var OnclickDebris = DebrisParent.GetChild(i).GetComponent<OnClickDebris>();
            OnclickDebris.Init(i);
            
            // Slot i uses the i-th saved ID, so with 3 saved IDs, slots 0 to 2 can show and slots
            // 3 and up stay hidden.
            if (debris.Count>i)
            {
                // SingleOrDefault gives null when no item has this ID and throws when more than
                // one does.
                var item = items.SingleOrDefault(a => a.ID == debris[i]);
                OnclickDebris.SpriteRenderer.enabled = item != null;
                OnclickDebris.GetComponent<BoxCollider>().enabled = item != null;
                
                
            }
            else
            {
                OnclickDebris.SpriteRenderer.enabled = false;
                OnclickDebris.GetComponent<BoxCollider>().enabled = false;
            }

            ClickDebris.Add(OnclickDebris);
            // SetDebirsIamge reads ClickDebris by index, so it must run after this slot has been
            // added.
            SetDebirsIamge(i);
        }
    }

    /// <summary>
    /// Uses the debris and items lists captured by Init rather than reloading them, so it reflects
    /// the save as it stood then.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < ClickDebris.Count; i++)
        {
            if (debris.Count>i)
            {
                var item =  items.SingleOrDefault(a => a.ID == debris[i]);
                ClickDebris[i].SpriteRenderer.enabled = item != null;
                ClickDebris[i].GetComponent<BoxCollider>().enabled = item != null;
            }
            else
            {
                ClickDebris[i].SpriteRenderer.enabled = false;
                ClickDebris[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Maps slots 0 to 4 to Rune1 to Rune5; any other index leaves the name empty and falls back to
    /// Rune1, so index 7 also gets Rune1.
    /// </summary>
    public void SetDebirsIamge(int index)
    {
        string spriteName = string.Empty;
        switch (index)
        {
            case 0:
                spriteName = "Rune1";
                break;
            case 1:
                spriteName = "Rune2";
                break;
            case 2:
                spriteName = "Rune3";
                break;
            case 3:
                spriteName = "Rune4";
                break;
            case 4:
                spriteName = "Rune5";
                break;
        }

        ClickDebris[index].SpriteRenderer.sprite = ResourceLoadManager.Instance.ResourceLoadSprite("Map/",string.Empty != spriteName ? spriteName : "Rune1");
    }
}
