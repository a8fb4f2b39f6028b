using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene through example/Scenes.cs, as the program does.</summary>
static class Game
{
    public static void Load(int scene, int seed = 1)
    {
        Time.timeScale = 1;
        Random.InitState(seed);
        Host.Scenes = Scenes.All;
        Host.Load(scene);
    }

    /// <summary>The arena, past its opening panel: the start button begins wave 1 and time runs.</summary>
    public static void Fight()
    {
        Load(4);
        Assert.True(Host.Click("UI/波间/开始"));
        Host.Frame();
    }

    /// <summary>An enemy taken from the arena's pool and placed at x.</summary>
    public static enemyAI Pooled(float x)
    {
        var enemy = enemypool.SharedInstance.GetPooledobject();
        enemy.transform.position = new Vector3(x, 1);
        enemy.SetActive(true);
        return enemy.GetComponent<enemyAI>();
    }

    /// <summary>The arena's player; the training level's tests name their own.</summary>
    public static PlayerController Doge => Get<PlayerController>("Doge");

    public static int Scene => SceneManager.GetActiveScene().buildIndex;
    public static GameObject Find(string path) => GameObject.Find(path);
    public static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();
    public static float Alpha(string path) => Get<CanvasGroup>(path).alpha;
    public static Vector3 At(string path) => GameObject.Find(path).transform.position;

    /// <summary>Copies a prefab that a script holds to a place in the scene.</summary>
    public static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    public static bool Until(System.Func<bool> condition, float seconds)
    {
        for (int n = (int)(seconds / 0.02f); n > 0; n--)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }
}
