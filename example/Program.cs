// Plays the engine's part for a few seconds of the game: builds a scene like the game's, runs its
// frames, calls the scripts' public methods as the rest of the game would, and prints what happens.
using System;
using System.Collections.Generic;
using UnityEngine;

// Sets up a sky, a spawner and a player, and loads the ad manager through two loaders. It then
// steps the frame loop in 0.1 s frames and prints each newly spawned object as it appears. Next it
// switches the time of day to sunset and then night, printing the sky sprite and its alpha after
// each switch. It ends by testing whether the player, just put back on the platform, can jump at
// once and again 0.8 s later.
var background = new GameObject("Background");
var sky = new GameObject("Sky");
sky.transform.parent = background.transform;
var skyRenderer = sky.AddComponent<SpriteRenderer>();
var skyScript = sky.AddComponent<SkyScript>();
skyScript.daySky = skyRenderer.sprite = new Sprite("DaySky");
skyScript.sunsetSky = new Sprite("SunsetSky");
skyScript.nightSky = new Sprite("NightSky");

// Each prefab is tagged "Spawned" because Instantiate carries the tag to the copy, which lets Run
// find every spawned clone.
GameObject SpawnablePrefab(string name)
{
    var prefab = Host.Prefab(name);
    prefab.tag = "Spawned";
    return prefab;
}
var spawner = new GameObject("Spawner").AddComponent<SpawnScript>();
spawner.obj = new[] { SpawnablePrefab("DayCloud"), SpawnablePrefab("DayBird") };
spawner.sunsetObj = new[] { SpawnablePrefab("SunsetCloud") };
spawner.nightObj = new[] { SpawnablePrefab("NightStar"), SpawnablePrefab("NightBat") };

var player = new GameObject("Player");
var control = player.AddComponent<KittenPlatformerUserControlScript>();
var putBack = player.AddComponent<PutThePlayerOnThePlatformOnceMoreScript>();

var adManager = Host.Prefab("AdMobManager");
adManager.tag = "AdManager";
adManager.AddComponent<AdMobAdCreationScript>();
var loader = Host.Prefab("SingletonLoader");
loader.AddComponent<SingletonLoaderScript>().admobManager = adManager;
// The loader is instantiated twice so the printed count shows how many ad managers two loaders
// leave in the scene.
GameObject.Instantiate(loader);
GameObject.Instantiate(loader);
Console.WriteLine($"Ad managers in the scene after two loaders: {GameObject.FindGameObjectsWithTag("AdManager").Length}");

// Holds the clones already printed, so each one is reported only once even though every frame
// lists them all again.
var seen = new HashSet<GameObject>();
void Run(int tenthsOfASecond)
{
    // Each frame lasts 0.1 s, so Run(20) plays two seconds and Run(40) plays four.
    for (int frame = 0; frame < tenthsOfASecond; frame++)
    {
        Host.Frame(0.1f);
        foreach (var spawned in GameObject.FindGameObjectsWithTag("Spawned"))
            if (seen.Add(spawned)) Console.WriteLine($"Spawned {spawned.name}");
    }
}
void ShowPlayer(string when) =>
    Console.WriteLine($"{when}: player at height {player.transform.position.y}, can jump: {!control.playerIsGivenOneMoreChance}");

Run(20);
Console.WriteLine($"Sky: {skyRenderer.sprite.name}");
// The first tuple switches to sunset and the second to night; the sky and the spawner get the same
// flags.
foreach (var (isDay, isSunset, isNight) in new[] { (false, true, false), (false, false, true) })
{
    skyScript.changeTheSky(isDay, isSunset, isNight);
    spawner.SetDay(isDay, isSunset, isNight);
    Run(40);
    Console.WriteLine($"Sky: {skyRenderer.sprite.name}, alpha {skyRenderer.material.color.a}");
}

putBack.PutThePlayerOnThePlatform();
ShowPlayer("Put back on the platform");
// Press takes effect in the next frame, so the first frame of Run(3) is the one that sees Jump go
// down.
Host.Press("Jump");
Run(3);
ShowPlayer("Jump pressed at once");
// Three frames plus these five make 0.8 s between the two presses.
Run(5);
Host.Press("Jump");
Run(1);
ShowPlayer("Jump pressed 0.8 s later");
