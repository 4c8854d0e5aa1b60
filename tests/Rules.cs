/*
 * Checks three edge cases with the Play harness: a heart at five points, a door met without a key
 * followed by a fall, and Load with no save file.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The branches the jobs rest on.
public class Rules : Play
{
    [Fact]
    public void AHeartAtFiveHealthPointsStaysWhereItIs()
    {
        GlobalControl.Instance.LocalCopyOfData.healthPoint = 5;
        Load("Level_1");
        Do("hold RightArrow 35");
        Assert.Equal(5, Player.getHealthPoint());
        Assert.True(Shown("Heart"));
    }

    [Fact]
    public void ADoorWithoutAKeyStaysShutAndAFallBelowTheCameraKillsOnce()
    {
        Load("Level_1");
        Do("hold RightArrow 30", "hold RightArrow+Space 1", "hold RightArrow 200");
        // No Key or Door sound means the door stayed shut, and the scene is still Level_1.
        Assert.Equal(0, Count("sound Key, volume 0.8") + Count("sound Door, volume 0.8"));
        Assert.Equal("Level_1", Scene);
        Assert.Equal(1, Count("sound Fall, volume 0.8"));
        Assert.True(Shown("Replay") && Player.getDead());
    }

    [Fact]
    public void LoadingWithNoSaveFileFailsAndStaysInTheMenu()
    {
        // The fresh folder holds no save, so Load throws, and the scene is still MainMenu after
        // Game.Run.
        Assert.ThrowsAny<IOException>(() => Object.FindObjectOfType<MainScreen>().Load());
        Game.Run(2);
        Assert.Equal("MainMenu", Scene);
    }
}
