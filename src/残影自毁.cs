/*
 * Deactivates a pooled afterimage 0.6 seconds after each enable, freeing it for reuse.
 */
using UnityEngine;

public class 残影自毁 : MonoBehaviour
{
    private void OnEnable()
    {
        gameObject.SetActive(true);
        Invoke("destory", 0.6f);
    }
   public void destory()
    {
        gameObject.SetActive(false);
    }
}
