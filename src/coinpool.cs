/*
 * Keeps a fixed set of inactive copies of one prefab and hands them out for reuse. Awake publishes
 * SharedInstance, then Start builds amountToPool inactive copies, so requests belong after Start
 * has filled the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class coinpool : MonoBehaviour
{
   public static coinpool SharedInstance;
    public List<GameObject> pooledobjects;
    public GameObject objectToPool;
    public int amountToPool;
    private void Awake()
    {
        SharedInstance = this;
    }
    void Start()
    {
        pooledobjects = new List<GameObject>();
        for (int i = 0; i < amountToPool; i++)
        {
            GameObject obj = Instantiate(objectToPool);
            obj.SetActive(false);
            pooledobjects.Add(obj);
        }
    }

    /// <summary>
    /// Scans in creation order and returns the first copy not active in the hierarchy. When every
    /// copy is in use it returns null, so callers must check.
    /// </summary>
    public GameObject GetPooledobject()
    {
        for (int i = 0; i < amountToPool; i++)
        {
            if (!pooledobjects[i].activeInHierarchy)
            {
                return pooledobjects[i];
            }

        }
        return null;
    }
}
