/*
 * Shop button that costs 30 gold. If Doge's PlayerController has at least 30 gold, it removes
 * itself and calls jumpadd; otherwise it calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class addextrajump : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        
        // The boundary counts as affordable: exactly 30 gold passes the check.
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=30)
        {
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().jumpadd();
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
