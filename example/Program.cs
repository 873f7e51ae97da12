/*
 * Drives the whole scene from the host side with fixed 0.05 s frames. Each step feeds input
 * through HuntScene's touch helpers or SendMessage, advances frames, then reads positions,
 * PlayerPrefs or components back. The local functions share the scene variable, so once it is
 * replaced by the second HuntScene they act on the new scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part: builds the hunting scene, runs the frame loop and plays a scripted minute, as a
// player's touches and a scene's buttons would, printing one line for each thing that happens.
Engine.Reset();
// Reset comes first: it clears PlayerPrefs and analytics events, sets time to zero and reseeds
// Random with 0, so saved state and random numbers start the same on every run.
HuntScene scene = new HuntScene();
Transform player = scene.player.transform;
// The first frame runs every script's Start before any Update, so BoarSpawnScript records the
// boars and GameClock starts the hunt before anything is read.
Engine.Frame(0.05f);
Say($"Scene {SceneManager.GetActiveScene().name} starts: player at {player.position}, looking to yaw {HuntScene.Yaw(player):F0}; {HuntScene.Birds().Length} woodcock at the spawn points");

WeaponsCharacteristics[] weapons = { new Winchester16(), new Winchester12Horizontal(), new Winchester12Vertical(), new Gun(), new Reinfield(), new Svd() };
foreach (WeaponsCharacteristics weapon in weapons)
    Say($"Shop: {weapon.GetName()}: weight {weapon.GetWeight()}, shot speed {weapon.GetSpeedShoot()}, reload {weapon.GetTimeReload()} s, {weapon.GetCountBullet()} rounds, shot cost {weapon.GetCostShoot()}, bought {weapon.isBuy()}, equipped {weapon.isEquip()}, bullets {string.Join(" ", weapon.getBullets())}");
weapons[5].SetEquip(true);
weapons[5].SetEquipBullet("k223");
// A fresh Svd is read here, not weapons[5], so the line shows what outlives the instance the
// setters were called on.
Say($"Shop: {weapons[5].GetName()} equipped ({new Svd().isEquip()}), loaded with {new Svd().GetEquipedBullet()}; the camera reads the weapon {PlayerPrefs.GetString(Global.WEAPON_NAME)}");
IBullet[] bullets = { new k16DrobSmall(), new k16DrobBig(), new k16Kartech(), new k16Bullet(), new k12Kartech(), new k12mDrobSmall(), new k12mDrobBig(), new k12mKartech(), new k12mBullet() };
foreach (IBullet bullet in bullets)
{
    int last = bullet.getLengthCount() - 1;
    Say($"Bullet {bullet.getName()}: {bullet.getCountRay()} rays, {bullet.getLengthCount()} steps, step 0: length {bullet.getLength(0)}, energy {bullet.getEnergy(0)}, spread {bullet.getR(0)}; last: length {bullet.getLength(last)}, angle {bullet.getAngle(last)}, energy {bullet.getEnergy(last)}, spread {bullet.getR(last)}");
}

// GameClock's first tick falls one second of scene time after its Start, and this run passes that
// point.
Engine.Run(1);
Say($"The clock starts the hunt: {Flying()} woodcock fly, the display shows {scene.Display()}");

Swipe(50, 0);
Say($"Look: a fast 50 px swipe right turns the player to yaw {HuntScene.Yaw(player):F0} (30% further than 60)");
Swipe(-50, 25);
Say($"Look: back to yaw {HuntScene.Yaw(player):F0}; a 25 px drag up pitches the camera to {scene.Pitch():F0}");
Swipe(0, 20);
Say($"Look: 20 px more would pass 45, so the pitch holds at {scene.Pitch():F0}");
Swipe(0, -25);
scene.look.SendMessage("SetCameraSpeed", 100f);
scene.look.SendMessage("SetSensitivity", 2f);
Swipe(10, 0);
Say($"Settings: swipe length 100 and sensitivity 2: a 10 px drag turns to yaw {HuntScene.Yaw(player):F0}, pitch {scene.Pitch():F0}");
Swipe(-10, 0);

// An offset of (0, 50) over radius 100 gives stick input (0, 0.5), short of the 0.999 that IsRun
// needs.
scene.Stick(0, 50);
Engine.Run(2);
Say($"Walk: stick half forward for 2 s: player at {player.position}, {scene.footsteps.played.Count} footsteps ({scene.footsteps.played.Last().name}), camera bobs at {scene.camera.transform.localPosition}");
scene.scope.SendMessage("Scoped");
float x = player.position.x;
Engine.Run(1);
Say($"Scope: field of view {scene.camera.fieldOfView}, the scoped player walks {x - player.position.x:F2} in 1 s");
float yaw = HuntScene.Yaw(player);
Swipe(10, 0);
Say($"Scope: with the svd scoped, a 10 px drag turns {HuntScene.Yaw(player) - yaw:F1} degrees instead of 20");
Swipe(-10, 0);
// Length 1 at the rim makes IsRun true.
scene.Stick(0, 100);
x = player.position.x;
Engine.Run(1);
// Scoped toggles only when the weapon is already scoped or not running, so while running with the
// scope off this call changes nothing.
scene.scope.SendMessage("Scoped");
Say($"Run: stick at its rim: scope off (field of view {scene.camera.fieldOfView}), {x - player.position.x:F2} in 1 s; the scope button does nothing while running: scoped {scene.scope.isScoped}");
scene.Stick(0, 50);
// The water box is centred at x 130 and 10 wide along x.
Until(() => player.position.x < 134);
int steps = scene.footsteps.played.Count;
x = player.position.x;
Engine.Run(1);
Say($"Water: the player wades in at x {x:F1}, walks {x - player.position.x:F2} in 1 s, footsteps {scene.footsteps.played.Count - steps}");
Until(() => scene.gooseControls[0].activeSelf);
Say($"Goose area: walked in at x {player.position.x:F1}: goose controls shown");
scene.Stick(0, -100);
Until(() => !scene.gooseControls[0].activeSelf);
Say($"Goose area: ran back out at x {player.position.x:F1}: goose controls hidden");
scene.ReleaseStick();
Engine.Run(0.5f);
scene.player.SendMessage("SeetDown", true);
scene.Stick(0, 50);
x = player.position.x;
Engine.Run(1);
Say($"Sit: controller height {scene.controller.height}, the stick moves the player {Math.Abs(x - player.position.x):F2}; eyes at y {scene.camera.transform.position.y:F2}");
scene.player.SendMessage("SeetDown", false);
scene.ReleaseStick();
Engine.Run(0.5f);

Vector3 toPlayer = (player.position - scene.sign.transform.position).normalized;
// The dot of the sign's backward direction with the unit vector to the player is 1 when the back
// points straight at the player and -1 when the front does.
Say($"Sign: its back faces the player (cosine {Vector3.Dot(-scene.sign.transform.forward, toPlayer):F2})");
Say($"Water texture offset {scene.water.material.GetTextureOffset("_MainTex")}");
scene.water.enabled = false;
Engine.Run(2);
Say($"Water hidden for 2 s: offset holds at {scene.water.material.GetTextureOffset("_MainTex")}");
scene.water.enabled = true;
Say($"Patrol at {scene.patrol.transform.position}");

BirdFlyingScript[] birds = HuntScene.Birds();
Vector3 hitAt = birds[0].transform.position;
for (int hit = 1; hit <= 3; hit++)
{
    // Hit is private, hence SendMessage. Each call passes energy 1 to the bird's container, and a
    // hit after the container reports the bird dead returns at once.
    birds[0].SendMessage("Hit", 1);
    Say($"Kill: hit {hit} on the woodcock at {hitAt}; display shows {scene.Display()}");
}
birds[1].SendMessage("Hit", 3);
birds[2].SendMessage("Hit", 3);
Engine.Run(2);
// A dead bird's Update sees IsAlive false and no longer moves it, which is why the first bird's
// position is printed against hitAt.
Say($"Kill: two more shot down; the first stays at {birds[0].transform.position}; display shows {scene.Display()}; {Flying()} fly, the rest have landed");
Engine.Run(7);
Say($"Kill: 9 s after death the bodies are hidden: {birds.Take(3).Count(b => !b.gameObject.activeSelf)} of 3; saved live count {PlayerPrefs.GetInt(Global.PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD + HuntScene.Name)}");

// One boar is hidden so the last line can show whether the respawn made it active again;
// BoarSpawnScript.Restore reactivates each child at its start position.
scene.boarSpawn.transform.GetChild(0).gameObject.SetActive(false);
scene.move.Fade();
scene.look.RotateAfterDie(Quaternion.Euler(0, 90, 0));
scene.Look(30, 0);
Engine.Run(1);
Say($"Death: the weapon is hidden ({scene.scope.gameObject.activeSelf}), the screen fades to alpha {scene.overlay.alpha}, the dead player is held at yaw {HuntScene.Yaw(player):F0} though the finger drags");
scene.look.RestoreRotate();
Engine.Frame(0.05f);
Say($"Camera: RestoreRotate turns the dead player to yaw {HuntScene.Yaw(player):F0}");
scene.look.setAngle(200);
Engine.Frame(0.05f);
Say($"Camera: setAngle(200): angle {scene.look.GetAngle()}, yaw {HuntScene.Yaw(player):F0}");
scene.look.RestoreRotateDefault();
Say($"Camera: RestoreRotateDefault: yaw {HuntScene.Yaw(player):F0}");
scene.look.IsDead = false;
scene.move.Death();
Say($"Respawn: player put at {player.position}, height {scene.controller.height}");
Engine.Run(1);
Say($"Respawn: screen alpha {scene.overlay.alpha}, boars back: {scene.boarSpawn.transform.GetChild(0).gameObject.activeSelf}; scene {SceneManager.GetActiveScene().name}, then {PlayerPrefs.GetString(Global.SCENE_TARGET_NAME)}");

// The stand-in's wall clock does not move while frames are skipped: 12 minutes away are played by
// dating the save back.
string timeKey = Global.PARAMETER_WOODCOOCK_TIME + HuntScene.Name;
PlayerPrefs.SetInt(timeKey, PlayerPrefs.GetInt(timeKey) - 720);
// The new scene empties the engine's object list, so the old scene's scripts stop running.
// PlayerPrefs are kept, so the woodcock save carries over.
scene = new HuntScene();
// This frame runs the new GameClock's Start, which hands the start time to the new spawner.
Engine.Frame(0.05f);
Say($"12 minutes later the player is back in {SceneManager.GetActiveScene().name}: the flock is rebuilt from the save, display shows {scene.Display()}");
Engine.Run(1);
Say($"The clock ticks: {Flying()} woodcock fly");

void Swipe(float dx, float dy)
{
    // Exactly one frame follows each drag, so the camera reads the whole drag at once.
    scene.Look(dx, dy);
    Engine.Frame(0.05f);
}

// Prefixes the scene time, right-aligned in five characters with one decimal: 12.5 prints as "[
// 12.5 s]".
void Say(string line) => Console.WriteLine($"[{Time.time,5:F1} s] {line}");

int Flying()
{
    BirdFlyingScript[] all = HuntScene.Birds();
    Vector3[] before = all.Select(b => b.transform.position).ToArray();
    Engine.Frame(0.05f);
    // The positions are taken from the same array before and after one frame, so index i is the
    // same bird. Landed and dead birds stay put and are not counted.
    return all.Where((b, i) => b.transform.position != before[i]).Count();
}

void Until(Func<bool> condition)
{
    // Runs at most 400 frames, 20 s of scene time. The condition is checked before each frame, and
    // if it never holds the loop simply ends and the script goes on.
    for (int frame = 0; frame < 400 && !condition(); frame++) Engine.Frame(0.05f);
}
