/*
 * After 2.1 seconds, loads the scene whose build index follows the active one.
 */
using UnityEngine;

public class 场景 : MonoBehaviour
{
    void Start()
    {
        Invoke("switchSence",2.1f);
    }
    public void switchSence()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
}
