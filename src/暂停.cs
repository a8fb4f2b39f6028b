/*
 * Freezes game time exactly while this CanvasGroup's alpha equals 0.8.
 */
using UnityEngine;

public class 暂停 : MonoBehaviour
{
    private void Update()
    {
        if (GetComponent<CanvasGroup>().alpha != 0.8f)
            Time.timeScale = 1;
        else
            Time.timeScale = 0;
    }
}
