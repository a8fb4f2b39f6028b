/*
 * Plays the first clip on start and switches to the second clip when the PlayerControllerBasic on
 * Doge reports death.
 */
using UnityEngine;

public class learnaudio : MonoBehaviour
{
   public bool isdeath;
    public AudioClip[] audios;
    private void FixedUpdate()
    {
        // isdeath latches, so the death clip starts once and is not restarted on every physics
        // step.
        if (GameObject.Find("Doge").GetComponent<PlayerControllerBasic>().Isdeath && !isdeath)
        {
            GetComponent<AudioSource>().clip = audios[1];
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().time = 0;
            isdeath = true;
        }
    }
    void Start()
    {
        GetComponent<AudioSource>().clip = audios[0];
        GetComponent<AudioSource>().Play();
    }
}
