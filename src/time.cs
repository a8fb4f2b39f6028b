using UnityEngine;

public class time : MonoBehaviour
{
    public float gametime = 60;

    // Update is called once per frame
    void Update()
    {
        // Counts down from 60 with no lower bound, so it goes negative.
        gametime -= Time.deltaTime;
    }
}
