/*
 * Shop button that costs 15 gold. If Doge's PlayerController has enough gold, it removes itself
 * and calls buttonoverattack; otherwise it calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class addoverattack : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // For example, 15 gold passes and 14 does not.
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=15)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().buttonoverattack();
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
