/*
 * Shows the loading page on the system layer. A coroutine on GameMain then waits one second, runs
 * the before callback, waits for the end of that frame and runs the after callback. Both callbacks
 * must be non-null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LoadingManager : Singletone<LoadingManager>
{

    private Coroutine coroutine;

    public void Init()
    {
 
    }

    //加载完成后事件调用
    public void OpenLoading(Action LoadingBeforeCallBack, Action LoadingAfterCallBack)
    {
        Singletone<UIManager>.Instance.GoPage<LoadingPageView, NoAnimationPageControl>(UILayer.SystemLevel,false) ;
        GameMain.Instance.StartCoroutine(Loading(LoadingBeforeCallBack, LoadingAfterCallBack));
    }

    private IEnumerator Loading(Action LoadingBeforeCallBack, Action LoadingAfterCallBack)
    {
        yield return new WaitForSeconds(1);
        LoadingBeforeCallBack();

        yield return new WaitForEndOfFrame();


        LoadingAfterCallBack();
    }

}
