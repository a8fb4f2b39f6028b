/*
 * Shop button that costs 25 gold and buys a life. It checks both gold and health on Doge's
 * PlayerController and picks one of three outcomes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class addlife : MonoBehaviour
{
    /// <summary>
    /// This sound plays only when the purchase is refused because health is already full.
    /// </summary>
    public AudioSource Lifefull;
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        // A purchase needs at least 25 gold and health below 3. On success it calls lifeadd and
        // removes the button.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 25 && GameObject.Find("Doge").GetComponent<PlayerController>().health < 3)
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().lifeadd();
            Destroy(this.gameObject);
        }
        else if (GameObject.Find("Doge").GetComponent<PlayerController>().gold < 25)
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
        else if (GameObject.Find("Doge").GetComponent<PlayerController>().health >= 3 && GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 25)
        {
            Lifefull.Play();
            StartCoroutine(lifefull());
        }
    }

    /// <summary>
    /// Shows the CanvasGroup at UI/超商/生命值已满 for 0.7 seconds by setting its alpha to 1 and then back
    /// to 0.
    /// </summary>
    IEnumerator lifefull()
    {
        GameObject.Find("UI/超商/生命值已满").GetComponent<CanvasGroup>().alpha = 1;
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("UI/超商/生命值已满").GetComponent<CanvasGroup>().alpha = 0;
    }


}
