/*
 * Shop button that costs 35 gold. A purchase removes the button, calls addsprint on Doge's
 * PlayerController and sets havesprint on the 商品生成 at UI/超商/商品1.
 */
using UnityEngine;
using UnityEngine.UI;

public class addsprint : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // For example, 34 gold goes to notenough.
        if (GameObject.Find("Doge").GetComponent<PlayerController>().gold >= 35)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().addsprint();
            GameObject.Find("UI/超商/商品1").GetComponent<商品生成>().havesprint = true;
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
