/*
 * Builds and runs the title menu: Init loads the title background and music, decides from saved
 * progress whether a save exists, and lays out the menu buttons. The layout, and which buttons are
 * visible, depend on that save check, the build version and the platform. OnMouseDown only plays
 * click sounds. OnMouseUp reports which menu choice was released, or performs side actions
 * directly. bLoaded is set last in Init and cleared first in Destroy, so input outside that window
 * is ignored. HideButtons and ShowButtons let a caller toggle the menu while keeping the same
 * visibility rules as Init.
 */
using UnityEngine;

public class MenuScreen {

	public Main main;
	
	private SpriteManager smBackground;
	private SpriteObject soBackground;
	
	/// <summary>
	/// Guards both mouse handlers; true only between the end of Init and the start of Destroy.
	/// </summary>
	private bool bLoaded;

	public UIButton btnNewGame;
	public UIButton btnContinue;
	public UIButton btnOptions;
	public UIButton btnHowToPlay;
	public UIButton btnOpenF;
	public UIButton btnLB;
	public UIButton btnMoreLevels;
	public UIButton btnMoreGames;

	public BitmapFont ver;
	
	/// <summary>
	/// Starts true and becomes false in Init if any saved progress is found. Continue is shown,
	/// pressed and released only when this is false.
	/// </summary>
	public bool bNoSave = true;
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain) {
		
		main = csMain;

		smBackground = csMain.smBackground;
		// The background sprite manager comes from Main, and the title material is loaded into it
		// before any sprite or button draws from it.
		smBackground.material = (Material)Resources.Load("matTitleScreen");

		smBackground.renderer.material = smBackground.material;
		
		main.gameAudio.MusicPlay(GameMusic.musicLevel);
		
		soBackground = new SpriteObject();
		soBackground.Init(main, smBackground);
		soBackground.CreateSprite("titleScreen", 480, 320, 
			0, 0, 0, 0, 0);
		
		if(main.buildMode == BuildMode.Debug) { //debug
			ver = new BitmapFont();
			ver.Init(main);
			ver.CreateAlphaFont(1, 180, 18, 14);
			ver.typeSpeed = 0.0f;
			ver.textJustify = TextJustify.left;
			// The x position reduces to sprite width minus 50, so a width of 480 puts the text at
			// 430 regardless of screen width.
			ver.DisplayString("v" + main.version1 + "." + main.version2, main.screenWidth-50 - (main.screenWidth-(int)soBackground.sprMain.width), 3, new Color(0,0,0), true);	
		}
		
		// A save exists if any of the three per-slot highest-level keys holds something other than
		// the -1 default.
		if(PlayerPrefs.GetInt("1highestLevel", -1) != -1 || PlayerPrefs.GetInt("2highestLevel", -1) != -1 ||
			PlayerPrefs.GetInt("3highestLevel", -1) != -1) {
			bNoSave = false;	
		}
		
		//new game btn
		btnNewGame = new UIButton();
		btnNewGame.Init(main, smBackground,"btnNewGame");
		// With no save, New Game takes a larger, higher slot; otherwise it moves down to make room
		// for Continue.
		if(bNoSave) {
			btnNewGame.CreateNormal(202, 46, 3, 463, 248, 
				124, 1);
		} else {
			btnNewGame.CreateNormal(162, 38, 210, 325, 
				270, 103, 1);
		}

		btnOptions = new UIButton();
		btnOptions.Init(main, smBackground,"btnOptions");
		if(bNoSave) {
			btnOptions.CreateNormal(162, 38, 5, 378, 
				270, 195, 1);	
		} else {
			btnOptions.CreateNormal(162, 38, 5, 378, 
				270, 210, 1);	
		}
		
		btnHowToPlay = new UIButton();
		btnHowToPlay.Init(main, smBackground,"btnHowToPlay");
		btnHowToPlay.CreateNormal(162, 38, 5, 422, 
				270, 254, 1);
		
		btnContinue = new UIButton();
		btnContinue.Init(main, smBackground,"btnContinue");
		btnContinue.CreateNormal(202, 46, 3, 326, 
				250, 151, 1);
		
		if(bNoSave) {
			// Continue is always created, but it is hidden when there is no save so it keeps its
			// place in the layout.
			btnContinue.Hide();
		}
		
		btnOpenF = new UIButton();
		btnOpenF.Init(main, main.smUI,"btnOpenF");
		btnOpenF.CreateNormal(128, 56, 896, 
				0, -10, main.screenHeight - 53 - (main.screenHeight-(int)soBackground.sprMain.height), 
				3);
		btnOpenF.soNormal.SetSize(0.8f);
		
		btnLB = new UIButton();
		btnLB.Init(main, smBackground,"btnLB");
		btnLB.CreateNormal(54, 56, 458, 
				456, 111, main.screenHeight - 53 - (main.screenHeight-(int)soBackground.sprMain.height), 
				3);	
		btnLB.soNormal.SetSize(0.8f);
		
		btnMoreGames = new UIButton();
		btnMoreGames.Init(main, smBackground,"btnMoreGames");
		btnMoreGames.CreateNormal(124, 30, 219, 377, 
				47, 293, 1);

		// More Games is created on every platform, but it stays visible only on iPhone.
		if(Application.platform != RuntimePlatform.IPhonePlayer) {
			btnMoreGames.Hide();
		}

		// btnMoreLevels exists only in Lite builds; every later use is guarded by a null check or
		// a Lite check.
		if(main.buildVersion==BuildVersion.Lite) {
			btnMoreLevels = new UIButton();
			btnMoreLevels.Init(main, smBackground,"btnMoreLevels");
			btnMoreLevels.CreateNormal(62, 52, 420, 326, 
				420, 270, 1);
		}
		
		// Sorting runs after every sprite is added so that draw order covers all of them.
		smBackground.SortDrawingOrder();
				
		bLoaded = true;
	}	
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	//-------------------------------------
	//Destroy
	//-------------------------------------
	public void Destroy() {
		// Cleared first so that mouse events arriving during teardown return before they touch
		// destroyed buttons.
		bLoaded = false;
		
		btnNewGame.Destroy();
		btnNewGame = null;
		
		// Destroy assumes Init has run. Only the optional objects are null-checked: btnMoreLevels
		// exists only in Lite builds and ver only in debug builds.
		if(btnContinue!=null) {
			btnContinue.Destroy();
			btnContinue = null;
		}

		btnOpenF.Destroy();
		btnOpenF = null;

		btnLB.Destroy();
		btnLB = null;
		
		btnOptions.Destroy();
		btnOptions = null;
		
		btnHowToPlay.Destroy();
		btnHowToPlay = null;

		btnMoreGames.Destroy();
		btnMoreGames = null;
		
		if(btnMoreLevels!=null) {
			btnMoreLevels.Destroy();
			btnMoreLevels = null;
		}
		

		if(ver!=null) {
			ver.Destroy();
			ver = null;	
		}
				
		soBackground.DestroySprite();
		soBackground = null;
	}
	//-------------------------------------
	//nd Destroy
	//-------------------------------------
	
	
	
	//-------------------------------------
	//OnMouseDown
	//-------------------------------------
	public void OnMouseDown(Vector3 xy) {
		
		if(!bLoaded)
			return;	
		
		if(btnOpenF.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}

		if(btnLB.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
		if(btnNewGame.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
		// Continue is ignored while no save exists, even though the button object exists.
		if(!bNoSave && btnContinue.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
		if(btnMoreGames.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
		if(btnOptions.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
		if(btnHowToPlay.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		} else if(btnMoreLevels!=null && btnMoreLevels.OnMouseDown(xy)) {
			main.gameAudio.PlaySound(SoundFX.btnClick);
		}
		
	}
	//-------------------------------------
	//nd OnMouseDown
	//-------------------------------------
	
	//-------------------------------------
	//OnMouseUp
	//-------------------------------------				
	public MenuClick OnMouseUp(Vector3 xy) {
		
		if(!bLoaded)
			return MenuClick.none;	
		
		// These two buttons act in place and do not return, so the release check continues to the
		// buttons below.
		if(btnOpenF.OnMouseUp(xy)) {
            if (main.buildVersion == BuildVersion.Lite) {
                HeyzapLib.checkin("I just checked in to BowQuest: PandaMania! Lite. Come and check it out!!");
            } else {
                HeyzapLib.checkin("I just checked in to BowQuest: PandaMania! Come and check it out!!");
            }
		}

		if(btnLB.OnMouseUp(xy)) {
            HeyzapLib.showLeaderboards();
		}
		
		
		// The first button in this order that reports a release decides the result, and later
		// buttons are not checked.
		if(btnNewGame.OnMouseUp(xy)) {
			return MenuClick.newgame;
		}
		
		if(!bNoSave && btnContinue.OnMouseUp(xy)) {
			return MenuClick.continuegame;
		}

		if(btnMoreGames.OnMouseUp(xy)) {
			main.LaunchAppCircle();
		}
		
		if(btnOptions.OnMouseUp(xy)) {
			return MenuClick.options;
		}
		
		if(btnHowToPlay.OnMouseUp(xy)) {
			return MenuClick.howtoplay;
		}
		
		// The upgrade screen is opened here rather than by the caller, which receives none.
		if(btnMoreLevels!=null && btnMoreLevels.OnMouseUp(xy)) {
			main.LiteUpgradeShow();
			return MenuClick.none;
		}
		
		return MenuClick.none;
	}
	//-------------------------------------
	//nd OnMouseUp
	//-------------------------------------
	
	//-------------------------------------
	//HideButtons
	//-------------------------------------
	public void HideButtons() {
		btnContinue.Hide();
		btnHowToPlay.Hide();
		btnNewGame.Hide();
		btnOptions.Hide();
		btnLB.Hide();
		
		// The Lite check matches the build in which btnMoreLevels was created.
		if(main.buildVersion==BuildVersion.Lite) {
			btnMoreLevels.Hide();	
		}
		
		btnMoreGames.Hide();
		btnOpenF.Hide();
	}
	//-------------------------------------
	//nd HideButtons
	//-------------------------------------
	
	//-------------------------------------
	//ShowButtons
	//-------------------------------------
	public void ShowButtons() {
		// Visibility follows the same save, build and platform rules as Init, so a hide-then-show
		// cycle restores the original menu.
		if(!bNoSave) {
			btnContinue.Show();
		}
		btnHowToPlay.Show();
		btnNewGame.Show();
		btnOptions.Show();
		if(main.buildVersion==BuildVersion.Lite) {
			btnMoreLevels.Show();	
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			btnMoreGames.Show();
		}
		btnOpenF.Show();
		btnLB.Show();
	}
	//-------------------------------------
	//nd ShowButtons
	//-------------------------------------	
}
