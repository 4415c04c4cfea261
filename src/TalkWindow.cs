/*
 * Talk layer window that overrides GoPage. A page is keyed by its view type name, instantiated and
 * registered once, and reopened on later calls. Each switch pops the top page and closes it. Only
 * when that close finishes is the new page opened and pushed. After that, StartCallBack runs once
 * and is cleared. currentPageData points at the new page at once, even though the push waits for
 * the open to finish.
 */
using System;
using UnityEngine;

public class TalkWindow : WindowBase
{
    /// <summary>
    /// Runs once, after the next page finishes opening, and is then set to null. UIManager adds to
    /// it with +=, so several handlers queued before that point all run together.
    /// </summary>
    public Action StartCallBack;

    public override void GoPage<PV, PC>(params object[] option)
    {
        var pvTpye = typeof(PV);
        var pvPagePath = pvTpye.Name;

        //多次跳转相同的View
        if (PageDataDic.ContainsKey(pvPagePath))
        {
            // Reuse path, taken when this view type was opened before on this window.
            PageDataDic.TryGetValue(pvPagePath, out PageData CpageData);
            // If the requested page is already on top, it is popped, closed and then reopened. For
            // example, calling GoPage with TalkPageView twice closes it and opens it again before
            // pushing it back.
            if (pageStatck.Count > 0)
            {
                PageData LpageData = pageStatck.Pop();
                currentPageData = CpageData;
                LpageData.PageControlBase.Close(() => {
                    CpageData.PageControlBase.Open(() =>
                    {
                        pageStatck.Push(CpageData);
                        if (StartCallBack != null)
                        {
                            StartCallBack();
                            StartCallBack = null;
                        }
                    }, option);
                });


            }
            else
            {
                currentPageData = CpageData;
                CpageData.PageControlBase.Open(() => {

                    pageStatck.Push(CpageData);

                    if (StartCallBack != null)
                    {
                        StartCallBack();
                        StartCallBack = null;
                    }


                }, option);
            }

            return;
        }
        else
        {
            //第一次进入当前View
            GameObject GO = GameObject.Instantiate(Singletone<ResourceLoadManager>.Instance.ResourceLoadUIPrefab(pvPagePath));

            var pageView = GO.GetComponent<PageViewBase>();

            //！！关键  同级节点进入会影响整个UI层级！！
            //应该将低一级 进入隐藏 否则层级会有问题
            GO.gameObject.SetActive(false);
            GO.transform.SetParent(m_UIRoot,false);
            GO.transform.SetAsLastSibling();

            // The control type comes from the caller, so UIManager's AddTalkPage passes
            // NoAnimationPageControl where OpenTalkPage passes PageControlBase.
            var pageControl = new PC();

            // The key and the prefab name are both the view type's name, so TalkPageView loads the
            // prefab "TalkPageView".
            PageData pageData = new PageData(pvPagePath, pageView, pageControl,false);

            pageData.PageControlBase.InitPageControl(pageView);

            if (pageStatck.Count > 0)
            {
                //获取Stack上部的容器进入close销毁状态，当前的open容器此时才push去Stack，否则打开的界面会改变层级变成亮的界面
                PageData pageLData = pageStatck.Pop();
                currentPageData = pageData;
                pageLData.PageControlBase.Close(()=> {
                    pageData.PageControlBase.Open(()=> {
                        //将新打开的添加进栈
                        pageStatck.Push(pageData);

                        //处理和UI无关连操作
                        if (StartCallBack != null)
                        {
                            StartCallBack();
                            StartCallBack = null;
                        }

                    }, option);
                });
            }
            else
            {
                currentPageData = pageData;
                pageData.PageControlBase.Open(()=> {
                    //push当前入栈
                    pageStatck.Push(pageData);

                    //处理和UI无关连操作
                    if (StartCallBack != null)
                    {
                        StartCallBack();
                        StartCallBack = null;

                    }
                }, option);
            }

            //add new window to dictonary
            PageDataDic.Add(pvPagePath, pageData);
        }
    }
}
