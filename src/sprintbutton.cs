/*
 * Runs a dash skill with a four-second cooldown, triggered by the button or the L key. OnClick
 * locks the button, shows the counter and starts two coroutines. Sprint sets issprint and enables
 * the 残影 component on Doge for sprinttime seconds. SprintCD lowers cd once a second until it
 * reaches 1, and then Update hides the counter and unlocks the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class sprintbutton : MonoBehaviour
{
    public Text sprintCD;
    public int cd;
    public bool issprint;
    public float sprinttime; 
    bool sprintkey;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        sprintCD.GetComponent<CanvasGroup>().alpha = 1;
        cd = 4;
        sprintCD.text = cd.ToString();
        StartCoroutine(SprintCD());
        StartCoroutine(Sprint());


    }

    private void FixedUpdate()
    {
        // An L press is kept from Update until this step. It also fires at cd 0, so the first dash
        // needs no earlier countdown.
        if (sprintkey && cd <= 1)
        {
            OnClick();
        }
        sprintkey = false;
    }
    
    IEnumerator Sprint()
    {
        GameObject.Find("Doge").GetComponent<残影>().enabled = true;
        issprint = true;
        yield return new WaitForSeconds(sprinttime);
        issprint = false;
        GameObject.Find("Doge").GetComponent<残影>().enabled = false;
    }

    IEnumerator SprintCD()
    {
        // Ten passes are enough: from cd 4, three one-second waits bring cd to 1, and the
        // remaining passes end without waiting.
        for(int i=9;i>=0;i--)
        {
            if (cd > 1)
            {
                yield return new WaitForSeconds(1);
                cd--;
                sprintCD.text = cd.ToString();
            }
            
           
            
        }
       
    }
    public void Update()
    {
        sprintkey |= Input.GetKeyDown(KeyCode.L);
        if (cd == 1)
        {
            sprintCD.GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
}
