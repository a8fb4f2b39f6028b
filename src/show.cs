/*
 * Makes a CanvasGroup clickable and visible at 0.8 or 0.9 alpha; 暂停 treats 0.8 as paused.
 */
using UnityEngine;

public class show : MonoBehaviour
{
    public void showUI()
    {
        GetComponent<CanvasGroup>().alpha = 0.8f;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        
    }
    public void showUI1()
    {
        GetComponent<CanvasGroup>().alpha = 0.9f;
        GetComponent<CanvasGroup>().blocksRaycasts = true;

    }
}
