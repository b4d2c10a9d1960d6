using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene and Global are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so the constructor runs before every test and gives
/// it a fresh scene and a fresh pony.
/// </summary>
public class GameTests {
	const int PlayerLayer = 8, PlatformLayer = 9;
	readonly StringWriter output = new StringWriter();
	readonly GameObject pony;

	public GameTests() {
		// The level is loaded before the console is captured, so the output holds only lines the
		// test itself causes. This matters for the single menu1 line checked later.
		Application.LoadLevel("level1");
		Console.SetOut(output);
		Time.time = 0;
		PlayerPrefs.DeleteAll();
		Global.num_score = Global.num_bunny = Global.num_monet = 0;
		Global.star_send = Global.dead_player = false;
		Global.vk_id = null;
		Input.mouseButton = Input.mouseButtonDown = false;
		// The pony's layer must match PatrolEnemy's playerMask, and its tag lets the scripts tell
		// it apart from other colliders.
		pony = new GameObject("pony") { tag = "Player", layer = PlayerLayer };
		pony.AddComponent<pony_move>();
		pony.AddComponent<Collider2D>();
	}

	/// <summary>
	/// A prefab stays out of the scene, and its tag equals its name so that FindWithTag can find
	/// the copy a script instantiates.
	/// </summary>
	static GameObject Prefab(string name) => new GameObject(name, false) { tag = name };

	void Touch(GameObject thing) => thing.SendMessage("OnTriggerEnter2D", pony.GetComponent<Collider2D>());

	[Fact]
	public void AppleScoresForThePlayerOnly() {
		var apple = new GameObject("apple");
		apple.transform.position = new Vector3(3, 1, 5);
		apple.AddComponent<Apple>().FX = Prefab("fx");
		var stone = new GameObject("stone");
		// A collider on an untagged object must neither score nor remove the apple.
		apple.SendMessage("OnTriggerEnter2D", stone.AddComponent<Collider2D>());
		Assert.Equal(0, Global.num_score);
		Assert.True(apple);

		Touch(apple);
		Assert.Equal(100, Global.num_score);
		Assert.False(apple);
		Assert.Equal(-395, GameObject.FindWithTag("fx").transform.position.z);
	}

	[Fact]
	public void BunnyIsRescued() {
		var bunny = new GameObject("bunny");
		bunny.AddComponent<Bunny>().FX = Prefab("fx");
		Touch(bunny);
		Assert.Equal(1, Global.num_bunny);
		Assert.True(Global.star_send);
		var fx = GameObject.FindWithTag("fx");
		Assert.True(fx);
		// At Time.time 2 the effect has left, so it was destroyed with a delay of at most 2
		// seconds.
		Time.time = 2;
		Assert.False(fx);
	}

	[Fact]
	public void GribGivesThePonyTheMushroom() {
		var grib = new GameObject("grib");
		grib.AddComponent<Grib>().FX = Prefab("fx");
		Touch(grib);
		Assert.True(pony.GetComponent<pony_move>().grib);
		Assert.Equal(1f, pony.GetComponent<pony_move>().grib_life);
	}

	/// <summary>
	/// The camera carries SmoothFollow because a death turns it off. The counters are set to
	/// non-zero values so that a reset shows.
	/// </summary>
	GameObject Pit(string name) {
		var camera = new GameObject("camera") { tag = "MainCamera" };
		camera.AddComponent<SmoothFollow>();
		var pit = new GameObject(name);
		pit.AddComponent<DeadPlayer>();
		Global.num_score = 500;
		Global.num_bunny = Global.num_monet = 2;
		return pit;
	}

	[Fact]
	public void DeathInAPitPostsTheScoreAndRestartsTheLevel() {
		var pit = Pit("pit");
		var follow = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
		Global.vk_id = "42";
		Touch(pit);
		Assert.False(follow.enabled);
		// Time.time reaches 1 only through the coroutine stub, which adds each WaitForSeconds, so
		// the death waits one second in all.
		Assert.Equal(1f, Time.time);
		Assert.Equal(0, Global.num_score + Global.num_bunny + Global.num_monet);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.False(pit);
		Assert.Contains("PostToWall(" + string.Format(Global.str_send1, 500) + ")", output.ToString());
	}

	[Fact]
	public void DeathWithoutVkSignInPostsNothing() {
		Touch(Pit("pit"));
		Assert.DoesNotContain("PostToWall", output.ToString());
	}

	[Fact]
	public void NextLevelPitLoadsTheEndAndKeepsTheCounters() {
		// The exit is recognised by this exact object name, so it must stay spelled as it is.
		Touch(Pit("next_livel"));
		Assert.Equal("end", Application.loadedLevelName);
		Assert.Equal(500, Global.num_score);
		Assert.Equal(2, Global.num_bunny);
	}

	[Fact]
	public void DeadPlayerFlagRestartsOnce() {
		var exit = Pit("next_livel");
		var pit = Pit("pit");
		Global.dead_player = true;
		// The exit's Update must not restart the level, and the pit's second Update must not
		// restart it again; Time.time at 1 shows that only one wait ran.
		exit.SendMessage("Update");
		pit.SendMessage("Update");
		pit.SendMessage("Update");
		Assert.False(Global.dead_player);
		Assert.Equal(0, Global.num_score);
		Assert.Equal(1f, Time.time);
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void ParticlesLeaveAfterFourSeconds() {
		var fx = new GameObject("fx");
		fx.AddComponent<DeleteParticl>();
		fx.SendMessage("Start");
		// The fx is still alive at 3.99 but gone at 4, which pins its destroy time at exactly 4
		// seconds after Start.
		Time.time = 3.99f;
		Assert.True(fx);
		Time.time = 4;
		Assert.False(fx);
	}

	(GameObject menu, CCText label, Animator en) LanguageMenu() {
		new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var label = new GameObject("label");
		var menu = new GameObject("menu");
		menu.AddComponent<Localization>().select = label;
		var animators = new[] { "ru", "en", "de" }.Select((name, i) => {
			var button = new GameObject(name);
			// The buttons are at x -2, 0 and 2 with y 3, each with a 1 by 1 box, so en covers x
			// -0.5 to 0.5 and y 2.5 to 3.5.
			button.transform.position = new Vector3(2 * i - 2, 3, 0);
			button.AddComponent<Collider2D>();
			return button.AddComponent<Animator>();
		}).ToArray();
		return (menu, label.AddComponent<CCText>(), animators[1]);
	}

	/// <summary>
	/// The button-down flag stays set after the click, so a later Update in the same test sees
	/// another click.
	/// </summary>
	void Click(GameObject target, float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtonDown = true;
		target.SendMessage("Update");
	}

	[Fact]
	public void LanguageClickOnEnSavesEnglish() {
		var (menu, label, en) = LanguageMenu();
		menu.SendMessage("Start");
		Assert.Equal("Выбор языка", label.Text);

		// The point (0.2, 2.7) lies inside en's box.
		Click(menu, 0.2f, 2.7f);
		Assert.Equal(1, Global.Select_Language);
		Assert.Equal(1, PlayerPrefs.GetInt("Language", 0));
		Assert.Equal(Animator.StringToHash("lagune"), en.state);
		Assert.Equal("Language selection", label.Text);

		// With Select_Language reset to 0, Start still shows English, because the saved Language
		// preference is read back.
		Global.Select_Language = 0;
		menu.SendMessage("Start");
		Assert.Equal("Language selection", label.Text);
	}

	[Fact]
	public void LanguageClickOnEmptySpaceChangesNothing() {
		var (menu, label, _) = LanguageMenu();
		menu.SendMessage("Start");
		// The point (1, 3) falls in the gap between en (up to 0.5) and de (from 1.5), and (0, 4)
		// lies above every box, whose tops are at 3.5.
		Click(menu, 1f, 3f);
		Click(menu, 0f, 4f);
		Assert.Equal(0, Global.Select_Language);
		Assert.Equal("Выбор языка", label.Text);
	}

	GameObject MenuButton(string name) {
		var button = new GameObject(name);
		button.AddComponent<Animator>();
		var script = button.AddComponent<MoreGames4>();
		script.musica = Prefab("music");
		script.social = Prefab("social");
		script.social.AddComponent<SocialManager>();
		return button;
	}

	[Fact]
	public void PlayGameStartsTheMusicOnceAndLoadsMenu1Once() {
		var play = MenuButton("PlayGame");
		play.SendMessage("Start");
		Assert.Equal(Animator.StringToHash("stop"), play.GetComponent<Animator>().state);
		Assert.Single(GameObject.FindGameObjectsWithTag("music"));
		Assert.Same(GameObject.FindWithTag("social"), SocialManager.Instance.gameObject);
		// A second PlayGame button must not add another music object.
		MenuButton("PlayGame").SendMessage("Start");
		Assert.Single(GameObject.FindGameObjectsWithTag("music"));

		play.SendMessage("OnMouseOver");
		Assert.Equal(Animator.StringToHash("more"), play.GetComponent<Animator>().state);
		// Hovering alone only plays the more state and does not leave level1.
		Assert.Equal("level1", Application.loadedLevelName);
		Input.mouseButton = true;
		play.SendMessage("OnMouseOver");
		play.SendMessage("OnMouseOver");
		Assert.Equal("menu1", Application.loadedLevelName);
		// The held click loads menu1 only once, even though OnMouseOver arrives twice while the
		// button is held.
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("menu1"));
		play.SendMessage("OnMouseExit");
		Assert.Equal(Animator.StringToHash("stop"), play.GetComponent<Animator>().state);
	}

	[Fact]
	public void MoreGamesOpensItsPage() {
		var more = MenuButton("MoreGames");
		more.SendMessage("Start");
		Assert.Null(GameObject.FindWithTag("music"));
		Input.mouseButton = true;
		more.SendMessage("OnMouseOver");
		Assert.Contains("page eval: window.open('http://moregames.example/igry-poni/'", output.ToString());
	}

	/// <summary>
	/// The platform is centred at the origin and measures 10 by 1, so its top is at 0.5 and its
	/// edges at x ±5. The enemy's 1 by 1 box makes it land with its centre at y 1.
	/// </summary>
	static GameObject Enemy(float y) {
		var platform = new GameObject("platform") { layer = PlatformLayer };
		platform.AddComponent<Collider2D>().size = new Vector2(10, 1);
		var enemy = new GameObject("enemy");
		enemy.transform.position = new Vector3(0, y, 0);
		enemy.AddComponent<Collider2D>();
		enemy.AddComponent<CharacterController2D>().platformMask = 1 << PlatformLayer;
		enemy.AddComponent<Puppet2D_GlobalControl>();
		enemy.AddComponent<Animator>();
		var patrol = enemy.AddComponent<PatrolEnemy>();
		patrol.platformMask = 1 << PlatformLayer;
		patrol.playerMask = 1 << PlayerLayer;
		patrol.FX = Prefab("fx");
		patrol.newBonus1 = Prefab("bonus1");
		patrol.newBonus2 = Prefab("bonus2");
		return enemy;
	}

	[Fact]
	public void EnemyLandsAndTurnsBeforeTheEdges() {
		var enemy = Enemy(3);
		// The enemy runs 300 frames, 5 seconds of fixed steps, which is enough to reach both
		// edges.
		var xs = Enumerable.Range(0, 300).Select(frame => {
			enemy.SendMessage("Update");
			return enemy.transform.position.x;
		}).ToList();
		Assert.True(enemy.GetComponent<CharacterController2D>().isGrounded);
		Assert.Equal(1f, enemy.transform.position.y, 0.01f);
		// The turns fall between 0.5 and 1.5 units short of each edge.
		Assert.InRange(xs.Max(), 3.5f, 4.5f);
		Assert.InRange(xs.Min(), -4.5f, -3.5f);
	}

	[Fact]
	public void EnemyTouchKillsThePlayer() {
		Touch(Enemy(1));
		Assert.False(pony);
		Assert.True(Global.dead_player);
	}

	[Fact]
	public void EnemyIsStompedFromWithinTwoUnitsAbove() {
		var enemy = Enemy(1);
		// With the enemy at y 1, a pony at 3.6 is 2.6 above it and does not stomp, while at 3.4,
		// which is 2.4 above, it does.
		pony.transform.position = new Vector3(0, 3.6f, 0);
		enemy.SendMessage("Update");
		Assert.True(enemy);
		pony.transform.position = new Vector3(0, 3.4f, 0);
		enemy.SendMessage("Update");
		Assert.False(enemy);
		Assert.True(GameObject.FindWithTag("fx"));
		var bonuses = GameObject.FindGameObjectsWithTag("bonus1").Concat(GameObject.FindGameObjectsWithTag("bonus2")).ToList();
		// The stomp drops between 1 and 4 bonuses in all, spread from 2.5 left to 1.5 right of the
		// enemy.
		Assert.InRange(bonuses.Count, 1, 4);
		float x = enemy.transform.position.x;
		Assert.All(bonuses, bonus => Assert.InRange(bonus.transform.position.x, x - 2.51f, x + 1.51f));
	}
}
