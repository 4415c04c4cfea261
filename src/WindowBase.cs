/*
 * One UI layer: its pages are made once from the UI prefab named after the view type, under the
 * layer's root, and kept in PageDataDic; the open ones are on pageStatck. GoPage closes the page on
 * top and opens the new one in its place; AddPage opens a page over the top one; ClosePage closes
 * the top page and gives the page below its keys back. BackPage closes the top page too, and when
 * none is left it returns to StoreWindow, the window that was current before this one, and opens
 * its top page again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WindowBase
{
    public Transform m_UIRoot;

    /// <summary>
    /// The window that UIManager left to come to this one.
    /// </summary>
    public WindowBase StoreWindow;

    public PageData currentPageData;

    public PageData CurrentPageData
    {
        get { return currentPageData; }
    }

    public Dictionary<string, PageData> PageDataDic = new Dictionary<string, PageData>();

    public Stack<PageData> pageStatck = new Stack<PageData>();

    public void WindowInit(Transform UIRoot)
    {
        m_UIRoot = UIRoot;
    }

    public virtual void GoPage<PV, PC>(params object[] option) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        PageData pageData = LoadPage<PV, PC>(false);
        currentPageData = pageData;
        if (pageStatck.Count > 0)
        {
            PageData lastPageData = pageStatck.Pop();
            lastPageData.PageControlBase.Close(() => OpenPage(pageData, option));
        }
        else
        {
            OpenPage(pageData, option);
        }
    }

    public void AddPage<PV, PC>(params object[] option) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        PageData pageData = LoadPage<PV, PC>(true);
        currentPageData = pageData;
        OpenPage(pageData, option);
    }

    public void ClosePage(Action CallBack)
    {
        if (pageStatck.Count == 0)
        {
            CallBack?.Invoke();
            return;
        }
        PageData pageData = pageStatck.Pop();
        currentPageData = pageStatck.Count > 0 ? pageStatck.Peek() : null;
        pageData.PageControlBase.Close(() =>
        {
            if (currentPageData != null)
            {
                currentPageData.PageViewBase.UnlockEventRegster();
            }
            CallBack?.Invoke();
        });
    }

    public void BackPage(params object[] option)
    {
        ClosePage(() =>
        {
            if (currentPageData == null && StoreWindow != null && StoreWindow.currentPageData != null)
            {
                WindowBase storeWindow = StoreWindow;
                StoreWindow = null;
                Singletone<UIManager>.Instance.SwitchWindow(storeWindow);
                storeWindow.currentPageData.PageControlBase.Open(null, option);
            }
        });
    }

    /// <summary>
    /// Closes the open pages at once; they stay on the stack, so a back to this window opens its
    /// top page again.
    /// </summary>
    public virtual void CloseWindow()
    {
        foreach (PageData pageData in pageStatck)
        {
            pageData.PageControlBase.CloseAllPage();
        }
    }

    /// <summary>
    /// Closes and destroys every page this window made and forgets them.
    /// </summary>
    public void DestoryWindw()
    {
        foreach (PageData pageData in PageDataDic.Values)
        {
            pageData.PageControlBase.CloseAllPage();
            UnityEngine.Object.Destroy(pageData.PageViewBase.gameObject);
        }
        PageDataDic.Clear();
        pageStatck.Clear();
        currentPageData = null;
        StoreWindow = null;
    }

    private PageData LoadPage<PV, PC>(bool isAddPage) where PV : PageViewBase, new() where PC : PageControlBase, new()
    {
        string pvPagePath = typeof(PV).Name;
        if (PageDataDic.TryGetValue(pvPagePath, out PageData pageData))
        {
            return pageData;
        }
        GameObject GO = GameObject.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefab(pvPagePath));
        GO.transform.SetParent(m_UIRoot, false);
        GO.name = pvPagePath;
        pageData = new PageData(pvPagePath, GO.GetComponent<PageViewBase>(), new PC(), isAddPage);
        pageData.PageControlBase.InitPageControl(pageData.PageViewBase);
        GO.SetActive(false);
        PageDataDic.Add(pvPagePath, pageData);
        return pageData;
    }

    private void OpenPage(PageData pageData, object[] option)
    {
        pageData.PageControlBase.Open(() => pageStatck.Push(pageData), option);
    }
}
