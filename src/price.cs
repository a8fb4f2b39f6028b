using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class price : MonoBehaviour
{
    public int pricenum;
    public Text addprice;
    public void Price()
    {
        // Buys when gold is at least the current price. The price rises by one per purchase, up to
        // 10.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= pricenum)
        {
            // The shown price is charged before it rises: at price 3 the player pays 3 and the
            // label shows 4; at the cap of 10, 10 is charged.
            GameObject.Find("Doge").GetComponent<PlayerController>().gold -= pricenum;
            if (pricenum < 10)
            {
                pricenum += 1;
                addprice.text = pricenum.ToString();
            }

            GameObject.Find("Doge").GetComponent<PlayerController>().goldnumber.text = GameObject.Find("Doge").GetComponent<PlayerController>().gold.ToString();
            
        }
        else
        {
            StartCoroutine(noenough());
        }
    }

    IEnumerator noenough()
    {
        // Shows the not-enough-gold notice for 0.7 seconds.
        GameObject.Find("UI/超商/金币不足").GetComponent<CanvasGroup>().alpha = 1;
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("UI/超商/金币不足").GetComponent<CanvasGroup>().alpha = 0;
    }
}
