using System.Collections.Generic;
using UnityEngine;

public class K_PrefabRecycle
{
    private GameObject[] mPrefab;                       //預置物
    private List<GameObject>[] mList;                   //物件清單

    public int count { get { return mPrefab.Length; } }

    public K_PrefabRecycle(string path, string[] names)
    {
        mPrefab = new GameObject[names.Length];
        mList = new List<GameObject>[names.Length];

        for (int i = 0; i < names.Length; i++)
        {
            mPrefab[i] = Resources.Load<GameObject>(path + "/" + names[i]);
            mList[i] = new List<GameObject>();
        }
    }

    #region 創建
    //每個預置物創建數量
    public void Create(int amount)
    {
        for (int i = 0; i < mPrefab.Length; i++)
            for (int j = 0; j < amount; j++)
                New(i);
    }

    private GameObject New(int index)
    {
        GameObject obj = Object.Instantiate(mPrefab[index]);
        obj.SetActive(false);
        mList[index].Add(obj);
        return obj;
    }
    #endregion

    #region 使用
    //使用物件(啟用)
    public GameObject Use(int index, Vector3 pos)
    {
        GameObject obj = Get(index, pos);
        obj.SetActive(true);
        return obj;
    }

    //使用物件(放在目標上)
    public GameObject Use(int index, Transform trans)
    {
        GameObject obj = Get(index, trans.position);
        obj.transform.SetParent(trans);
        obj.SetActive(true);
        return obj;
    }

    //取得物件(未啟用)
    public GameObject Get(int index, Vector3 pos)
    {
        mList[index].RemoveAll(target => target == null);

        GameObject obj = mList[index].Find(target => !target.activeSelf);

        if (obj == null)
            obj = New(index);

        obj.transform.position = pos;
        return obj;
    }
    #endregion
}
