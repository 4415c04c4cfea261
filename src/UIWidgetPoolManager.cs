/*
 * Pools widget GameObjects, keyed by name. GetWidget either reuses a pooled object of that name or
 * instantiates the prefab and names it after widgetName. It then parents the widget and records it
 * on the requesting page view. ReleaseWidget moves all of a view's widgets under WidgetPoolRoot,
 * files them back by GameObject name and lets each one reset. Because the pool key is GO.name,
 * renaming a widget moves it into a different pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetPoolManager : MonoBehaviour
{

    private static UIWidgetPoolManager _instance;
    public static UIWidgetPoolManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 存储控件的字典
    /// </summary>
    public Dictionary<string, List<GameObject>> widgetUI = new Dictionary<string, List<GameObject>>();

    public Transform WidgetPoolRoot;

    /// <summary>
    /// The first instance to wake becomes the shared one; any later instance destroys only this
    /// component.
    /// </summary>
    void Awake()
    {
        if (null == _instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    GameObject AddWidget(string widgetName)
    {
        GameObject GO = Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefab("UIWidget/",widgetName));
        GO.name = widgetName;
        return GO;
    }

    /// <summary>
    /// Empty lists are removed, so a key that is present always has at least one pooled object. A
    /// reused widget has its scale reset to one, because SetParent in ReleaseWidget keeps world
    /// position and can change localScale. A new widget keeps its prefab scale.
    /// </summary>
    public GameObject GetWidget(PageViewBase PV,string widgetName,Transform ParentTrans)
    {
        GameObject widgetGO;
        if (widgetUI.ContainsKey(widgetName))
        {
            widgetGO = widgetUI[widgetName][0];

            widgetGO.transform.SetParent(ParentTrans,false);
            widgetGO.transform.localScale = Vector3.one;
            widgetGO.transform.SetAsLastSibling();

            widgetUI[widgetName].Remove(widgetGO);

            if (widgetUI[widgetName].Count == 0)
            {
                widgetUI.Remove(widgetName);
            }
        }
        else
        {
            widgetGO = AddWidget(widgetName);
            widgetGO.transform.SetParent(ParentTrans,false);
            widgetGO.transform.SetAsLastSibling();
        }

        PV.widgetControlList.Add(widgetGO);
        return widgetGO;
    }

    /// <summary>
    /// Each widget is filed into the pool before its RelaseWidget runs. The list is then cleared,
    /// so a widget is returned once for each time it was taken.
    /// </summary>
    public void ReleaseWidget(PageViewBase PV)
    {

        for (int i = 0; i < PV.widgetControlList.Count; i++)
        {
            //从哪个PV拿到的GO就需要把控件设置相应PV下的UI
            GameObject GO = PV.widgetControlList[i];

            //将多余的GO设置到回收池子下
            GO.transform.SetParent(WidgetPoolRoot);

            //判断当前widgetUI池子是否已经存在了该类key了
            if (widgetUI.ContainsKey(GO.name))
            {
                widgetUI[GO.name].Add(GO);
            }
            else
            {
                List<GameObject> widgetGOlist = new List<GameObject>();
                widgetGOlist.Add(GO);
                widgetUI.Add(GO.name, widgetGOlist);
            }

            // Every pooled object needs a WidgetBase component here, or GetComponent returns null
            // and the call throws.
            PV.widgetControlList[i].GetComponent<WidgetBase>().RelaseWidget();
        }

        PV.widgetControlList.Clear();
    }

    private void OnDestroy()
    {
        widgetUI.Clear();
    }
}
