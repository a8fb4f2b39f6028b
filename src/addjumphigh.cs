/*
 * Shop button that costs 10 gold. A purchase removes the button and calls buttonjumpforce on
 * Doge's PlayerController; too little gold calls notenough instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class addjumphigh : MonoBehaviour
{

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // Gold is read again on each click, so earlier spending counts.
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=10)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().buttonjumpforce();

        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
