/*
 * Switches a CanvasGroup off: hideUI makes it invisible and unclickable, while the other two only
 * toggle whether it catches clicks.
 */
using UnityEngine;

public class hide : MonoBehaviour
{
    public void hideUI()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    public void stopworkUI()
    {
        
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    public void startworkUI()
    {
     
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }


}
