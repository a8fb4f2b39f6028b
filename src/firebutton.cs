/*
 * Runs a fire skill with a nine-second cooldown, triggered by the button or the K key. OnClick
 * locks the button, shows the counter, fires through the 火球控制 component under Doge and starts
 * FireCD. FireCD lowers cd once a second down to 1, and at cd 1 Update hides the counter and
 * unlocks the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class firebutton : MonoBehaviour
{
    public Text fireCD;
    public int cd;
    bool firekey;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        fireCD.GetComponent<CanvasGroup>().alpha = 1;
        cd = 9;
        fireCD.text = cd.ToString();
        GameObject.Find("Doge/火球发射").GetComponent<火球控制>().firecontrol();
        StartCoroutine(FireCD());
        
       
    }

    private void FixedUpdate()
    {
        // A K press, kept from Update until this step, fires when ready: at cd 1 after a countdown,
        // or at the initial 0 before the first shot.
        if (firekey && cd <= 1)
        {
            OnClick();
        }
        firekey = false;
    }
    
    IEnumerator FireCD()
    {
        for (int i = 9; i >= 0; i--)
        {
            if (cd > 1)
            {
                yield return new WaitForSeconds(1);
                cd--;
                fireCD.text = cd.ToString();
            }
        }
    }
    
    public void Update()
    {
        // Or-ing keeps a press from any frame until FixedUpdate reads and clears it.
        firekey |= Input.GetKeyDown(KeyCode.K);
        if (cd == 1)
        {
            fireCD.GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
