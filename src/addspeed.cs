/*
 * Shop button that costs 10 gold. A purchase removes the button and calls buttonspeed on Doge's
 * PlayerController; too little gold calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class addspeed : MonoBehaviour
{


    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // This reads gold at click time, with no cached copy.
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=10)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().buttonspeed();
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
