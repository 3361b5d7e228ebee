/*
 * Registers this object's page id with LogPageManager while the component is enabled and withdraws
 * it when disabled, so the manager can track the newest visible page.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogPage : MonoBehaviour {
   

    /// <summary>
    /// 
    /// 设置界面唯一标识
    /// 
    /// </summary>
    public int pageId=0;

    /// <summary>
    /// 用于编辑查找 -- 每个界面唯一id标识
    /// </summary>
    public string CN_Name = "";

    public void OnEnable()
    {
        // Ids of zero or less are logged as errors and never registered.
        if (pageId <= 0)
        {
            Debug.LogError(name+" 的界面ID设置为非正数，请检查预制体脚本设置");
            return;
        }

        if (LogPageManager.Instance != null)
            LogPageManager.Instance.Add(pageId);
    }

    public void OnDisable()
    {
        // Mirrors the check in OnEnable, so an id that was never added is not removed.
        if (pageId <= 0)
        {
           
            return;
        }
        if (LogPageManager.Instance != null)
            LogPageManager.Instance.Remove(pageId);
    }


}
