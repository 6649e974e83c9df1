/*
 * Keeps a list of inactive copies of rootObj, created in Start, and hands them out in turn.
 * PoolsManager looks each pool up by the GameObject name stored as Id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SinglePoolManager : MonoBehaviour
{
    string id;

    public GameObject rootObj;
    public int iniEvocs;
    public int counter;
    public List<PooledElement> pooledElems;

    public string Id
    {
        get { return id; }
    }

    void Awake()
    {
        // Id is the GameObject's name, so through PoolsManager only the first pool with a given
        // name is reachable.
        id = this.name;
        pooledElems = new List<PooledElement>();
    }

    void Start()
    {
        for (int i = 0; i < iniEvocs; i++)
        {
            // Creates iniEvocs copies, each deactivated by the PooledElement constructor.
            GameObject temp = Instantiate(rootObj);
            PooledElement pElem = new PooledElement(temp);
            pooledElems.Add(pElem);
        }
    }

    public PooledElement GetPooledElement()
    {

        // Hands the elements out in round-robin order and reuses the oldest, even if it is still
        // in use. The counter wraps at the current number of elements.
        if(counter>=pooledElems.Count)
            counter = 0;
        // With an empty list this index throws, since counter has just been reset to 0.
        PooledElement pElem = pooledElems[counter];
        counter++;

        // Each hand-out restores rootObj's scale and leaves the object inactive for the caller to
        // place and enable.
        pElem.myObj.transform.localScale = rootObj.transform.localScale;
        pElem.myObj.SetActive(false);
        pElem.isPooled = true;
        return pElem;
    }

    public void RemovePooledElement(PooledElement pElement)
    {
        pooledElems.Remove(pElement);
    }
}

[Serializable]
public class PooledElement
{
    public GameObject myObj;
    public bool isPooled;

    public PooledElement()
    {
        myObj = null;
        isPooled = false;
    }

    public PooledElement(GameObject myObj)
    {
        this.myObj = myObj;
        this.myObj.transform.localScale = myObj.transform.localScale;
        this.myObj.SetActive(false);
        isPooled = false;
    }
}
