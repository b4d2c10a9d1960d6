// Does the engine's part, as Unity would for the game's scenes: builds their objects, calls Awake
// (AddComponent), Start, Update once a frame, the trigger and mouse methods, and moves Time and the mouse.
using System;
using UnityEngine;

// The player's layer is what PatrolEnemy's playerMask selects and the platform's layer is what
// both platform masks select, so 1 << layer in each mask must match these numbers.
const int PlayerLayer = 8, PlatformLayer = 9;

// Each thing gets a 1 by 1 box collider centred on it, so the mouse-click tests and
// Physics2D.Raycast can find it.
GameObject Thing(string name, float x, float y) {
	var thing = new GameObject(name);
	thing.transform.position = new Vector3(x, y, 0);
	thing.AddComponent<Collider2D>();
	return thing;
}

// Passing false leaves the effect out of the scene as a prefab, so it appears only when a script
// instantiates it.
GameObject Fx() {
	var fx = new GameObject("fx", false);
	fx.AddComponent<DeleteParticl>();
	return fx;
}

// The language menu: a click on en.
Application.LoadLevel("language");
// The camera must be tagged MainCamera, because Camera.main finds it by that tag.
new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
var label = new GameObject("label").AddComponent<CCText>();
var languages = new GameObject("languages");
languages.AddComponent<Localization>().select = label.gameObject;
Thing("ru", -2, 0).AddComponent<Animator>();
Thing("en", 0, 0).AddComponent<Animator>();
Thing("de", 2, 0).AddComponent<Animator>();
languages.SendMessage("Start");
Console.WriteLine($"label: {label.Text}");
Input.mousePosition = new Vector3(0, 0, 0);
Input.mouseButtonDown = true;
languages.SendMessage("Update");
// The click must be reset here; otherwise every later Update would see the button still going
// down.
Input.mouseButtonDown = false;
Console.WriteLine($"label: {label.Text}");

// The main menu: hover, a held click and exit on each button.
Application.LoadLevel("menu");
// The music and social objects are prefabs, so each button's Start decides whether to put a copy
// in the scene.
var music = new GameObject("music", false) { tag = "music" };
var social = new GameObject("social", false);
social.AddComponent<SocialManager>();
foreach (var name in new[] { "MoreGames", "PlayGame" }) {
	var button = Thing(name, 0, 0);
	button.AddComponent<Animator>();
	var menu = button.AddComponent<MoreGames4>();
	menu.musica = music;
	menu.social = social;
	button.SendMessage("Start");
	// There is one plain hover first, then two held ones, the same order the menu test uses before
	// menu1 loads.
	button.SendMessage("OnMouseOver");
	Input.mouseButton = true;
	button.SendMessage("OnMouseOver");
	button.SendMessage("OnMouseOver");
	Input.mouseButton = false;
	button.SendMessage("OnMouseExit");
}

// A level, opened from menu1; the page's sign-in has set the player's VK id.
Application.LoadLevel("level1");
// Without a VK id, a death posts nothing to the wall.
Global.vk_id = "1";
var camera = new GameObject("camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();
camera.AddComponent<SmoothFollow>();
var pony = Thing("pony", -8, 1);
pony.tag = "Player";
pony.layer = PlayerLayer;
var grib = pony.AddComponent<pony_move>();
var apple = Thing("apple", -7, 1).AddComponent<Apple>();
apple.FX = Fx();
apple.Sound = new AudioClip { name = "crunch" };
var bunny = Thing("bunny", -6, 1).AddComponent<Bunny>();
bunny.FX = Fx();
bunny.Sound = new AudioClip { name = "bunny" };
var mushroom = Thing("mushroom", -5, 1).AddComponent<Grib>();
mushroom.FX = Fx();
mushroom.Sound = new AudioClip { name = "mushroom" };
var platform = Thing("platform", 0, 0);
platform.layer = PlatformLayer;
platform.GetComponent<Collider2D>().size = new Vector2(10, 1);
var enemy = Thing("enemy", 0, 3);
enemy.AddComponent<CharacterController2D>().platformMask = 1 << PlatformLayer;
var rig = enemy.AddComponent<Puppet2D_GlobalControl>();
enemy.AddComponent<Animator>();
var patrol = enemy.AddComponent<PatrolEnemy>();
patrol.platformMask = 1 << PlatformLayer;
patrol.playerMask = 1 << PlayerLayer;
patrol.FX = Fx();
// Both bonus prefabs are tagged bonus, so the search at the end finds whichever copies the stomp
// dropped.
patrol.newBonus1 = new GameObject("coin", false) { tag = "bonus" };
patrol.newBonus2 = new GameObject("heart", false) { tag = "bonus" };
var pit = Thing("pit", 0, -10);
pit.AddComponent<DeadPlayer>();
var level = new[] { pony, apple.gameObject, bunny.gameObject, mushroom.gameObject, enemy, pit };
foreach (var go in level) go.SendMessage("Start");

void Frame() {
	// The check skips objects that are eaten or destroyed, because their bool value turns false
	// once Time.time reaches the destroy time. Time moves on only after every object has had its
	// Update for the frame.
	foreach (var go in level) if (go) go.SendMessage("Update");
	Time.time += Time.deltaTime;
}

// The range 1..4 selects the apple, the bunny and the mushroom, the items at indices 1 to 3.
foreach (var thing in level[1..4]) {
	pony.transform.position = thing.transform.position;
	thing.SendMessage("OnTriggerEnter2D", pony.GetComponent<Collider2D>());
	Frame();
}
Console.WriteLine($"score {Global.num_score}, bunnies {Global.num_bunny}, mushroom {grib.grib} ({grib.grib_life})");

// The loop runs 240 frames, which is 4 seconds at the fixed 1/60 s step. A flip in frames 0 to 40
// is not reported as a turn.
for (int frame = 0; frame < 240; frame++) {
	bool flip = rig.flip;
	Frame();
	if (flip != rig.flip && frame > 40)
		Console.WriteLine($"enemy turns at {enemy.transform.position}");
	else if (frame % 40 == 0)
		Console.WriteLine($"enemy at {enemy.transform.position}");
}
// The pony is placed 1.5 above the enemy, below the 2.4 that the stomp test shows still counts as
// a stomp.
pony.transform.position = enemy.transform.position + new Vector3(0, 1.5f, 0);
Frame();
Console.WriteLine($"enemy stomped at {enemy.transform.position}");
foreach (var bonus in GameObject.FindGameObjectsWithTag("bonus"))
	Console.WriteLine($"{bonus.name} dropped at {bonus.transform.position}");

// Falling into the pit reloads level1, and the death test shows that this resets the score and
// bunny counters printed next.
pony.transform.position = pit.transform.position;
pit.SendMessage("OnTriggerEnter2D", pony.GetComponent<Collider2D>());
Console.WriteLine($"restarted {Application.loadedLevelName}: score {Global.num_score}, bunnies {Global.num_bunny}");
