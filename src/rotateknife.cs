/*
 * Shop button that costs 40 gold. A purchase sets haveknife on the 商品生成 at UI/超商/商品1, calls
 * addrotateknife on Doge's PlayerController and removes the button; too little gold calls
 * notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotateknife : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 40)
        {
            // The flag is set before the PlayerController call, unlike the other 商品生成 flags, which
            // are set after it.
            GameObject.Find("UI/超商/商品1").GetComponent<商品生成>().haveknife = true;
            GameObject.Find("Doge").GetComponent<PlayerController>().addrotateknife();
            Destroy(this.gameObject);
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
