using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// Every frame gets the same length, so the number of frames times seconds gives the total time
    /// played.
    /// </summary>
    static void Run(int frames, float seconds = 0.1f)
    {
        for (int i = 0; i < frames; i++) Host.Frame(seconds);
    }

    static int Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// The cases expect the day sprite when day and night are both set, and the sunset sprite when
    /// no flag is set.
    /// </summary>
    [Theory]
    [InlineData(true, false, true, "Day")]
    [InlineData(false, false, true, "Night")]
    [InlineData(false, false, false, "Sunset")]
    public void ChangeTheSkyFadesToTheChosenSprite(bool isDay, bool isSunset, bool isNight, string expected)
    {
        var sky = new GameObject("Sky");
        sky.transform.parent = new GameObject("Background").transform;
        var renderer = sky.AddComponent<SpriteRenderer>();
        var script = sky.AddComponent<SkyScript>();
        script.daySky = new Sprite("Day");
        script.sunsetSky = new Sprite("Sunset");
        script.nightSky = new Sprite("Night");

        script.changeTheSky(isDay, isSunset, isNight);
        // After 1 s the fade is under way: a NewSky object exists and the alpha is below 1. After
        // 21 more frames, 3.1 s in all, it must have finished.
        Run(10);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "NewSky");
        Assert.True(renderer.material.color.a < 1);
        Run(21);

        Assert.Equal(expected, renderer.sprite.name);
        Assert.Equal(1, renderer.material.color.a);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "NewSky");
    }

    [Fact]
    public void SpawnerSpawnsFromTheSetOfTheTimeOfDayWithinItsInterval()
    {
        var spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(3, 4, 0);
        var script = spawner.AddComponent<SpawnScript>();
        GameObject Prefab(string tag) { var p = Host.Prefab(tag); p.tag = tag; return p; }
        script.obj = new[] { Prefab("DayThing") };
        script.sunsetObj = new[] { Prefab("SunsetThing") };
        script.nightObj = new[] { Prefab("NightThing") };

        // A single 0.01 s frame is enough for the first day object to appear at the spawner's
        // position (3, 4).
        Run(1, 0.01f);
        var day = GameObject.FindGameObjectsWithTag("DayThing").Single();
        Assert.Equal(3, day.transform.position.x);
        Assert.Equal(4, day.transform.position.y);

        script.SetDay(false, false, true);
        // After 0.98 s no night object exists yet. After 1.05 s more, 2.03 s in all, exactly one
        // does.
        Run(98, 0.01f);
        Assert.Equal(0, Tagged("NightThing"));
        Run(105, 0.01f);
        Assert.Equal(1, Tagged("NightThing"));

        script.SetDay(false, true, false);
        Run(200, 0.01f);
        Assert.NotEqual(0, Tagged("SunsetThing"));
        // Still one day object: no day spawns happen once the time of day has changed.
        Assert.Equal(1, Tagged("DayThing"));
    }

    [Fact]
    public void PlayerPutBackOnThePlatformCanJumpOnlyAfterSevenTenthsOfASecond()
    {
        var player = new GameObject("Player");
        player.AddComponent<KittenPlatformerUserControlScript>();
        player.AddComponent<PutThePlayerOnThePlatformOnceMoreScript>().PutThePlayerOnThePlatform();
        // Putting the player back moves it to height 25.
        Assert.Equal(25, player.transform.position.y);

        Host.Press("Jump");
        // A press in the first frame after the reset must not move the player.
        Run(1);
        Assert.Equal(25, player.transform.position.y);

        // A single 0.7 s frame passes the time during which jumping is blocked.
        Run(1, 0.7f);
        Host.Press("Jump");
        Run(1);
        Assert.True(player.transform.position.y > 25);
    }

    [Fact]
    public void TwoLoadersSpawnOneAdManager()
    {
        // The manager and the loader are prefabs outside the scene, so only instantiated copies
        // are counted by the tag search.
        var manager = Host.Prefab("AdMobManager");
        manager.tag = "AdManager";
        manager.AddComponent<AdMobAdCreationScript>();
        var loader = Host.Prefab("Loader");
        loader.AddComponent<SingletonLoaderScript>().admobManager = manager;

        GameObject.Instantiate(loader);
        GameObject.Instantiate(loader);

        var spawned = GameObject.FindGameObjectsWithTag("AdManager").Single();
        Assert.Same(spawned, AdMobAdCreationScript.instance.gameObject);
    }
}
