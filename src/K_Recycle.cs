using System.Collections.Generic;
using UnityEngine;

public class K_Recycle<T> where T : Component
{
    private string mName;                               //物件名稱
    private List<T> mList = new List<T>();              //物件清單

    public K_Recycle(string name)
    {
        mName = name;
    }

    #region 創建
    //重複使用未啟用的物件，沒有則新增
    public T Create()
    {
        mList.RemoveAll(target => target == null);

        T obj = mList.Find(target => !target.gameObject.activeSelf);

        if (obj == null)
        {
            obj = new GameObject(mName).AddComponent<T>();
            mList.Add(obj);
        }

        obj.gameObject.SetActive(true);

        return obj;
    }
    #endregion
}
