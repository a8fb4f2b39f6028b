/*
 * Scene buttons that load by build index offsets from the active scene: +1 and +2 forward, -1 and
 * -3 back. The remaining button quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    public void LearnGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void Returnmenu()
    {
       
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
    }
    public void PlayReturnmenu()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 3);
    }
}
