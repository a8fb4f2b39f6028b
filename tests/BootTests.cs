/*
 * Walks the menu flow from the splash (scene 0) to the menu (1), the training level (2), the
 * loading scene (3) and the arena (4). A click's scene change is seen after one Host.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BootTests
{
    [Fact]
    public void SplashMovesToTheMenuAfterTwoPointOneSeconds()
    {
        Load(0);
        // The splash moves on between 2.06 and 2.16 s.
        Host.Run(2.06f);
        Assert.Equal(0, Scene);
        Host.Run(0.1f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LearnLoadsTheTrainingLevel()
    {
        Load(1);
        Assert.True(Host.Click("UI/学习"));
        Host.Frame();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void PlayGoesThroughTheLoadingSceneWhoseSliderRises()
    {
        Load(1);
        Host.Click("UI/开始");
        Host.Frame();
        Assert.Equal(3, Scene);
        var slider = Get<Slider>("Loadscene/画面/进度");
        var seen = new List<float>();
        // The 20-frame cap stops the loop if scene 4 never loads. The slider is read after each
        // frame.
        while (Scene == 3 && seen.Count < 20)
        {
            Host.Frame();
            seen.Add(slider.value);
        }
        Assert.Equal(4, Scene);
        Assert.Equal(new[] { 0f, 0.3f, 0.6f, 0.9f }, seen);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Load(1);
        Host.Click("UI/退出");
        Assert.True(Host.Quit);
    }
}
