/*
 * Drives Main frame by frame as the example host does: presses and releases in layout pixels, then
 * reads back the shown sprites and the console log that the audio and services write to. Each test
 * builds its own Main through Start, with its fields set first where needed, and Level adds a New
 * Game click so that a level runs. The menu tests check which buttons show for a save, platform
 * and build, and what each click does. The shot tests drag from (60, 200) and follow the arrows'
 * transforms. The last test calls ShootArrow directly to pin down its caps and markings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The menu and the shots through Main as the program joins the parts, then the rules ShootArrow rests on.
/// </summary>
public class GameTests {
	private StringWriter log = new StringWriter();

	/// <summary>
	/// PlayerPrefs, the platform and the console are static and shared by every test, so each fresh
	/// instance resets them, and the log counts only this test's output.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Console.SetOut(log);
	}

	private static Main Start(Action<Main> setup = null) {
		Main main = new Main();
		setup?.Invoke(main);
		main.Start();
		return main;
	}

	/// <summary>
	/// Takes y from the top, as the layout does, and flips it to the engine's bottom-left mouse;
	/// Frame clears the button flags after Update, so each press or release lasts one frame.
	/// </summary>
	private static void Mouse(Main main, bool bDown, float x, float y) {
		Input.mousePosition = new Vector3(x, main.screenHeight - y, 0);
		Input.buttonDown = bDown;
		Input.buttonUp = !bDown;
		main.Frame();
	}

	private static void Click(Main main, float x, float y) {
		Mouse(main, true, x, y);
		Mouse(main, false, x, y);
	}

	private static void Frames(Main main, int n) {
		for(int i = 0; i < n; i++) {
			main.Frame();
		}
	}

	// Starts the game and chooses New Game.
	private static Main Level(Action<Main> setup = null) {
		Main main = Start(setup);
		Click(main, 300, 140);
		return main;
	}

	private static string[] Shown(SpriteManager sm) {
		return sm.sprites.Where(s => !s.hidden).Select(s => s.name).ToArray();
	}

	private int Count(string text) {
		// Counts occurrences: a log holding "shootBow" twice splits into 3 parts, giving 2.
		return log.ToString().Split(text).Length - 1;
	}

	[Fact]
	public void MenuLayoutFollowsSaveAndBuild() {
		Main main = Start(m => m.buildMode = BuildMode.Debug);
		Assert.Equal("matTitleScreen", main.smBackground.renderer.material.name);
		Assert.Equal(1, Count("music musicLevel"));
		Assert.Equal(new[] { "titleScreen", "btnNewGame", "btnOptions", "btnHowToPlay", "btnLB" }, Shown(main.smBackground));
		Assert.Equal(new[] { "v1.0", "btnOpenF" }, Shown(main.smUI));
		Assert.Equal(202, main.menuScreen.btnNewGame.soNormal.sprMain.width);

		// A highestLevel save, the iPhone platform and the Lite build together add Continue, More
		// Games and More Levels, and without Debug there is no version text.
		PlayerPrefs.SetInt("3highestLevel", 0);
		Application.platform = RuntimePlatform.IPhonePlayer;
		main = Start(m => m.buildVersion = BuildVersion.Lite);
		Assert.Equal(new[] { "titleScreen", "btnNewGame", "btnOptions", "btnHowToPlay", "btnContinue", "btnMoreGames",
			"btnMoreLevels", "btnLB" }, Shown(main.smBackground));
		Assert.Equal(new[] { "btnOpenF" }, Shown(main.smUI));
		Assert.Equal(162, main.menuScreen.btnNewGame.soNormal.sprMain.width);
	}

	[Fact]
	public void PressClicksOnShownButtonsOnly() {
		Main main = Start();
		Mouse(main, true, 165, 305); // More Games, hidden off iPhone
		Mouse(main, true, 20, 20);
		Assert.Equal(0, Count("btnClick"));
		// Only a press on a shown button plays the click sound, and it does so on the press rather
		// than the release.
		Mouse(main, true, 300, 140);
		Assert.Equal(1, Count("btnClick"));
	}

	[Fact]
	public void ReleaseOnPressedButtonChooses() {
		Main main = Start();
		Mouse(main, true, 300, 140);
		// A release away from the pressed button chooses nothing.
		Mouse(main, false, 20, 20);
		Assert.Null(main.gameLevel);

		// Options hides every button; the next click only brings them back and chooses nothing,
		// even at (20, 20).
		Click(main, 300, 220); // Options
		Assert.Equal(new[] { "titleScreen" }, Shown(main.smBackground));
		Assert.Empty(Shown(main.smUI));
		Click(main, 20, 20);
		Assert.Equal(new[] { "titleScreen", "btnNewGame", "btnOptions", "btnHowToPlay", "btnLB" }, Shown(main.smBackground));

		Click(main, 300, 140);
		// New Game removes the title screen and buttons and leaves only the panda.
		Assert.Empty(main.smBackground.sprites);
		Assert.Equal(new[] { "panda" }, Shown(main.smUI));

		PlayerPrefs.SetInt("2highestLevel", 0);
		main = Start();
		Click(main, 300, 170);
		Assert.NotNull(main.gameLevel);
	}

	[Fact]
	public void SocialButtonsCheckInAndShowLeaderboards() {
		// The Lite check-in text differs from the full build's, so "Lite. Come" counts only the
		// first click.
		Click(Start(m => m.buildVersion = BuildVersion.Lite), 20, 290);
		Assert.Equal(1, Count("Lite. Come"));
		Main main = Start();
		Click(main, 20, 290);
		Click(main, 130, 290);
		Assert.Equal(2, Count("Heyzap check-in"));
		Assert.Equal(1, Count("Lite. Come"));
		Assert.Equal(1, Count("Heyzap leaderboards"));
	}

	[Fact]
	public void MoreGamesOnIPhoneAndMoreLevelsInLite() {
		Click(Start(), 165, 305);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Click(Start(), 165, 305);
		Assert.Equal(1, Count("App Circle"));

		Main main = Start(m => m.buildVersion = BuildVersion.Lite);
		// The store never sells here, so the build stays Lite and no level starts.
		Click(main, 450, 300);
		Assert.Equal(1, Count("Store: full version offer"));
		Assert.Equal(BuildVersion.Lite, main.buildVersion);
		Assert.Null(main.gameLevel);
	}

	[Fact]
	public void DestroyedMenuIgnoresInput() {
		Main main = Level();
		MenuScreen menu = main.menuScreen;
		menu.OnMouseDown(new Vector3(300, 220, 0));
		Assert.Equal(MenuClick.none, menu.OnMouseUp(new Vector3(300, 220, 0)));
		// Once the level runs, this click is a zero-length aim, so it shoots; the one click sound
		// came from choosing New Game.
		Click(main, 300, 140);
		Assert.Equal(1, Count("btnClick"));
		Assert.Equal(1, Count("shootBow"));
	}

	// How far an arrow flies in 0.3 s after a drag from (60, 200) to (toX, toY).
	private static float Flown(Action<Main> setup, float toX, float toY) {
		Main main = Level(setup);
		Mouse(main, true, 60, 200);
		Mouse(main, false, toX, toY);
		Transform trn = main.gameLevel.arrows[0].soArrow.trnMain;
		float x = trn.position.x;
		// Nine frames are 0.3 s at 1/30 s a frame.
		Frames(main, 9);
		return trn.position.x - x;
	}

	[Fact]
	public void DragShootsArrowThatFliesFallsAndGoes() {
		Main main = Level();
		Mouse(main, true, 60, 200);
		// A drag of +100 in x and -50 in y aims up and to the right, so the world x and y both
		// grow.
		Mouse(main, false, 160, 150);
		Assert.Equal(1, Count("shootBow"));
		Transform trn = Assert.Single(main.gameLevel.arrows).soArrow.trnMain;
		Vector3 start = trn.position;
		Frames(main, 9);
		Assert.True(trn.position.x > start.x && trn.position.y > start.y);

		Mouse(main, true, 60, 200);
		Mouse(main, false, 160, 150);
		ArrowShot[] both = main.gameLevel.arrows.ToArray();
		float[] xs = both.Select(a => a.soArrow.trnMain.position.x).ToArray();
		// A second shot while the first still flies: one frame moves both, so every arrow in the
		// list is updated.
		main.Frame();
		Assert.True(both.Length == 2 && both[0].soArrow.trnMain.position.x > xs[0] && both[1].soArrow.trnMain.position.x > xs[1]);
		// Three more seconds take both arrows off the screen, and their sprites go with them.
		Frames(main, 90);
		Assert.Empty(main.gameLevel.arrows);
		Assert.Equal(new[] { "panda" }, Shown(main.smUI));

		float flown = Flown(null, 160, 150);
		// A longer drag, a fast device and a drag to the left are checked against the plain shot.
		Assert.True(Flown(null, 260, 150) > flown);
		Assert.True(Flown(m => m.bFastDevice = true, 160, 150) > flown);
		Assert.True(Flown(null, 10, 250) < 0);
	}

	[Fact]
	public void VolleyAndPandamoniumFireFannedArrows() {
		Main main = Level(m => m.arrowType = ArrowType.volley);
		Mouse(main, true, 60, 200);
		Mouse(main, false, 160, 200);
		Assert.Single(main.gameLevel.arrows);
		// A volley fires one arrow at once and the rest over later frames: after 10 frames there
		// are 3, at 0, 2 and 4 degrees, with the panda turned to the last.
		Frames(main, 10);
		Assert.Equal(new[] { 0f, -2, -4 }, main.gameLevel.arrows.Select(a => a.soArrow.trnMain.eulerAngles.z));
		Assert.Equal(-4, main.gameLevel.soPanda.trnMain.eulerAngles.z);

		main.gameLevel.aimcharged = true;
		main.shootArrow.Fire(0, 100, main.gameLevel.soPanda, 0);
		Frames(main, 30);
		// The log count is cumulative: 3 volley shots plus 9 from the charged shot, and the charge
		// is then used up.
		Assert.Equal(3 + 9, Count("shootBow"));
		Assert.False(main.gameLevel.aimcharged);

		main.shootArrow.Fire(0, 100, main.gameLevel.soPanda, 0);
		// Ending the level right after Fire stops the rest, so only 1 more arrow is shot.
		main.gameLevel.levelEnd = true;
		Frames(main, 30);
		Assert.Equal(3 + 9 + 1, Count("shootBow"));

		main = Level(m => m.arrowType = ArrowType.pandamonium);
		Mouse(main, true, 60, 200);
		Mouse(main, false, 100, 200);
		Frames(main, 15);
		// Pandamonium at the default level 1 fires 8 arrows within 15 frames, each at its own
		// angle and marked pandamania.
		Assert.Equal(3 + 9 + 1 + 8, Count("shootBow"));
		Assert.Equal(8, main.gameLevel.arrows.Select(a => a.soArrow.trnMain.eulerAngles.z).Distinct().Count());
		Assert.All(main.gameLevel.arrows, a => Assert.True(a.pandamania));
	}

	[Fact]
	public void ShootClampsAndMarksItsArrows() {
		Main main = Level();
		ShootArrow shoot = main.shootArrow;
		SpriteObject soPanda = main.gameLevel.soPanda;
		main.gameLevel.aimcharged = true;
		shoot.baddieType = BaddieType.iceAbominable;
		shoot.Shoot(-1, -1, 0, 100000, soPanda, true, ArrowType.regular);
		ArrowShot a = main.gameLevel.arrows[0];
		a.Update();
		// A huge power is capped: one Update moves the arrow from the panda's x of 40 by 200 * 31
		// / 30, about 206.67.
		Assert.Equal(40 + 200 * 31f / 30, a.soArrow.trnMain.position.x, 3);
		Assert.True(a.bossshot && a.baddieShot && !a.pandamania);
		Assert.True(main.gameLevel.aimcharged);
		Assert.Equal(main.time, a.airTime);

		shoot.baddieType = BaddieType.mtnBatty;
		shoot.Shoot(-1, -1, 0, 16, soPanda, true, ArrowType.regular);
		// With no start point, the arrow starts at layout y 190, 10 below the panda's top of 180,
		// and a mtnBatty shot is no boss shot.
		Assert.Equal(190, -main.gameLevel.arrows[1].soArrow.trnMain.position.y);
		Assert.False(main.gameLevel.arrows[1].bossshot);

		shoot.baddieType = BaddieType.none;
		main.pandaMonium = true;
		main.gameLevel.iPandamaniaLevel = 5;
		// Pandamonium on, uncharged: plays a gunshot and clears the charge.
		shoot.Shoot(-1, -1, 0, 16, soPanda, false, ArrowType.regular);
		Assert.Equal(1, Count("gunshot"));
		Assert.False(main.gameLevel.aimcharged);
		// A given start point is used as it is, layout y 50, and plays no second gunshot.
		shoot.Shoot(100, 50, 0, 16, soPanda, false, ArrowType.regular);
		Assert.Equal(1, Count("gunshot"));
		Assert.Equal(50, -main.gameLevel.arrows[3].soArrow.trnMain.position.y);
	}
}
