/*
 * Shop button that costs 10 gold. If Doge's PlayerController has enough gold, it calls
 * addfiredamage and then removes itself; otherwise it calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class addfiredamage : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // For example, 9 gold fails this check and takes the notenough branch.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 10)
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().addfiredamage();
            Destroy(this.gameObject);
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
