/*
 * Shop button that costs 50 gold. A purchase removes the button, calls addfire on Doge's
 * PlayerController and sets havefire on the 商品生成 found at UI/超商/商品1.
 */
using UnityEngine;
using UnityEngine.UI;

public class addfire : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=50)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().addfire();
            // This runs after Destroy in the same frame, so the flag is still set.
            GameObject.Find("UI/超商/商品1").GetComponent<商品生成>().havefire = true;
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
