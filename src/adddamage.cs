/*
 * Shop button that costs 10 gold. When clicked, it reads gold from the PlayerController on the
 * object named Doge. If there is enough, it removes itself and calls buttondamage; otherwise it
 * calls notenough.
 */
using UnityEngine;
using UnityEngine.UI;

public class adddamage : MonoBehaviour {

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        
        if(GameObject.Find("Doge").GetComponent<PlayerController>().gold>=10)
        {
            // Destroy only takes effect at the end of the frame, so the call below still runs.
            Destroy(this.gameObject);
            GameObject.Find("Doge").GetComponent<PlayerController>().buttondamage();
        }
        else
        {
            GameObject.Find("Doge").GetComponent<PlayerController>().notenough();
        }
    }
}
