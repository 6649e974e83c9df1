/*
 * Collects every SinglePoolManager among its children and, through a static instance, forwards
 * requests to the one whose Id matches the given string.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolsManager : MonoBehaviour
{
    public static PoolsManager control;

    private List<SinglePoolManager> pools;

    void Awake()
    {
        // A second instance destroys its own GameObject, so the first one stays in control.
        if (control!=null) {
			Destroy(gameObject);
		}else{
			control=this;
		}

        pools = new List<SinglePoolManager>(GetComponentsInChildren<SinglePoolManager>());
    }

    public PooledElement GetPooledElement(string id)
    {

        for (int i = 0; i < pools.Count; i++)
        {
            // The first matching pool wins; the method returns null when no pool has this Id, and
            // id must not be null.
            if(id.Equals(pools[i].Id))
            {
                return pools[i].GetPooledElement();
            }
        }

        return null;
    }

    public void RemovePooledElement(string id, PooledElement pElement)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            if(id.Equals(pools[i].Id))
            {
                pools[i].RemovePooledElement(pElement);
                return;
            }
        }
    }
}
