/*
 * While enabled, takes an afterimage from sprintpool every start seconds and copies this object's
 * scale, position and rotation onto it. When the pool is empty, that spawn is skipped but the
 * timer still resets.
 */
using UnityEngine;

public class 残影 : MonoBehaviour
{
    public float time;
    public float start;
    void Update()
    {
        if(time<=0)
        {
            GameObject obj = sprintpool.SharedInstance.GetPooledobject();
            if(obj!=null)
            {
                obj.transform.localScale = transform.localScale;
                obj.transform.position = transform.position;
                obj.transform.rotation = transform.rotation;
                obj.SetActive(true);
            }
            time = start;
        }
        else
        {
            time -= Time.deltaTime;
        }
    }
}
