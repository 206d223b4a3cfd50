/*
 * Loads build index 2 and checks level behaviour through the scene's objects. It covers platforms
 * rising into place, the switch raising blocks and marking their map cells, and the camera turning
 * around, coming home and following the player. Positions and angles are compared as text through
 * Vector3's invariant ToString, which keeps at most two decimals, so small float errors don't fail
 * the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static Transform Camera => GameObject.Find("MainCamera").transform;
    static CameraTurnAround Turner => Host.Get<CameraTurnAround>("TurnButton");

    [Fact]
    public void PlatformsRiseIntoPlaceAndLoseTheirComponent()
    {
        Host.Load(2);
        GameObject[] platforms = Engine.objects.Where(o => o.GetComponent<Platform>() != null).ToArray();
        Assert.NotEmpty(platforms);
        // After Host.Load's two frames, every platform built at y 0 stands at y -40.
        Assert.All(platforms, p => Assert.Equal(-40f, p.transform.position.y));
        Engine.Run(7);
        Assert.All(platforms, p => Assert.Equal(("0", 1f, 1f, null), (p.transform.position.y.ToString("0.###"), p.transform.localScale.x, p.transform.localScale.z, p.GetComponent<Platform>())));
    }

    [Fact]
    public void HandleAppRaisesAndLowersTheBlocksAndTheirCells()
    {
        Host.Load(2);
        int[,] map = Host.Get<Summoner>("Summoner").Map;
        AppearController appear = Host.Get<AppearController>("Switch");
        appear.HandleApp();
        Engine.Run(1);
        Assert.All(appear.APP, b => Assert.Equal(2f, b.transform.position.y));
        // Cells [3, 1] and [5, 3] belong to the blocks placed at x 3.7, z 1.2 and x 5, z 3.
        Assert.Equal((1, 1), (map[3, 1], map[5, 3]));
        appear.HandleApp();
        Engine.Run(1);
        Assert.All(appear.APP, b => Assert.Equal(-38f, b.transform.position.y));
        Assert.Equal((0, 0), (map[3, 1], map[5, 3]));
    }

    [Fact]
    public void TheCameraTurnsAroundAndComesBackHome()
    {
        Host.Load(2);
        Vector3 background = GameObject.Find("BackGround").transform.position;
        Turner.TurnCamera();
        Host.RunUntil(() => !Turner.ShouldLerp, 4);
        Assert.Equal("(14.9, 10.5, 16.5) (50, 180, 0)", Camera.position + " " + Camera.eulerAngles);
        // The background is checked only for having moved, not for where it ends.
        Assert.NotEqual(background.ToString(), GameObject.Find("BackGround").transform.position.ToString());
        Turner.PointerExit();
        Host.RunUntil(() => !Turner.ShouldLerp, 4);
        Assert.Equal("(2.2, 10.5, -6) (50, 0, 0)", Camera.position + " " + Camera.eulerAngles);
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        Host.Load(2);
        Host.Get<PlayerController>("Player").Pos = new Vector2(5, 4);
        Turner.CameraFollower();
        Host.RunUntil(() => !Turner.ShouldLerp, 12);
        Assert.Equal("(1.2, 10.5, -6) (50, 0, 0)", Camera.position + " " + Camera.eulerAngles);
    }
}
