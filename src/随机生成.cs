/*
 * Runs timed enemy waves and the music that goes with them. startfight raises the wave number,
 * switches to the fight track and sets a 40 second countdown. FixedUpdate counts down, spawns
 * pooled enemies here at random intervals, and at zero shows the fight menu and the ready timer.
 * When Doge's PlayerController reports death, the death track is swapped in once.
 */
using UnityEngine;
using UnityEngine.UI;

public class 随机生成 : MonoBehaviour
{
   public float CreatTime;
    public float gametime = 40f;
    public Text count;
    public Text wave;
    public bool isfight;
    public bool isdeath;
    public GameObject fightUI;
    public GameObject fighttime;
    public GameObject readytime;
    public int wavenumber;
    public AudioClip[] audios;

    public void FixedUpdate()
    {
        if (isfight)
        {
            CreatTime -= Time.deltaTime;
            gametime -= Time.deltaTime;
            count.text = gametime.ToString("f1");
            if (CreatTime <= 0)
            {
           
              
                // Spawn gaps shrink by 0.15 seconds per wave up to wave 50. Wave 10 gives 2.5 to
                // 5.5 seconds, while wave 40 gives -2 to 1, and a negative gap spawns again on the
                // next step. Later waves use fixed ranges.
                if(wavenumber <= 50)
                CreatTime =Random.Range((float)(4-wavenumber*0.15),(float)( 7 -wavenumber*0.15));
                if(wavenumber>50&&wavenumber<=100)
                    CreatTime = Random.Range(0f,3f);
                if(wavenumber>100)
                    CreatTime = Random.Range(0f, 2f);

                GameObject obj = enemypool.SharedInstance.GetPooledobject();
                if (obj != null)
                {
                    obj.transform.position = transform.position;
                    obj.transform.rotation = transform.rotation;
                    // Pooled enemies keep their old field values, so setcoin is set back to true
                    // before reactivation.
                    obj.GetComponent<enemyAI>().setcoin=true;
                    obj.SetActive(true);
                }

               
            }
        }

        // This check also runs outside a wave, so it repeats every step while gametime stays below
        // 0.01, until startfight resets it.
        if (gametime < 0.01)
        {

            isfight = false;
            fightUI.GetComponent<CanvasGroup>().alpha = 0.8f;
            fightUI.GetComponent<CanvasGroup>().blocksRaycasts =true;
            fighttime.GetComponent<CanvasGroup>().alpha = 0;
            readytime.GetComponent<CanvasGroup>().alpha = 0.8f;

        }
        if (GameObject.Find("Doge").GetComponent<PlayerController>().Isdeath && !isdeath)
        {
            GetComponent<AudioSource>().clip = audios[2];
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().time = 0;
            isdeath = true;
        }
    }
    private void Start()
    {
        GetComponent<AudioSource>().clip = audios[0];
        GetComponent<AudioSource>().Play();
        CreatTime = 1f;
        
    }

    public void startfight()
    {
        fighttime.GetComponent<CanvasGroup>().alpha = 0.8f;
        readytime.GetComponent<CanvasGroup>().alpha = 0;

        GetComponent<AudioSource>().clip = audios[1];
        // Switches back to the calm track after 40 seconds, the same length as a wave, unless the
        // death track has started.
        Invoke("switchaudio", 40);
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().time = 0;


        wavenumber += 1;
        wave.text = wavenumber.ToString();
       
        isfight = true;
        gametime = 40;
    }

    public void switchaudio()
    {
        if (isdeath) return;
        GetComponent<AudioSource>().clip = audios[0];
        GetComponent<AudioSource>().Play();
    }
}
