/*
 * Shop button that costs 15 gold. If Doge's PlayerController has enough gold, it calls
 * addsprinttime and then removes itself; otherwise it calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class addsprinttime : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // Exactly 15 gold passes this check.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 15)
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().addsprinttime();
            Destroy(this.gameObject);
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
