using UnityEngine;

public enum BuildMode { Release, Debug }
public enum BuildVersion { Full, Lite }
public enum ArrowType { regular, volley, pandamonium }
public enum MenuClick { none, newgame, continuegame, options, howtoplay }

/// <summary>
/// Starts the game and hands the mouse to the title menu or, once it runs, the level.
/// </summary>
public class Main : MonoBehaviour {

	public BuildMode buildMode = BuildMode.Release;
	public BuildVersion buildVersion = BuildVersion.Full;
	public int version1 = 1;
	public int version2 = 0;
	public int screenWidth = 480;
	public int screenHeight = 320;
	public bool bFastDevice;
	public ArrowType arrowType = ArrowType.regular;

	public SpriteManager smBackground;
	public SpriteManager smUI;
	public GameAudio gameAudio;
	public ShootArrow shootArrow;
	public MenuScreen menuScreen;
	public GameLevel gameLevel;
	public bool pandaMonium;
	public float time;

	/// <summary>
	/// Set while Options or How To Play has hidden the menu buttons; the next click brings them back.
	/// </summary>
	private bool bMenuHidden;
	private Vector3 v3Down;

	//-------------------------------------
	//Start
	//-------------------------------------
	public void Start() {
		smBackground = new SpriteManager();
		smUI = new SpriteManager();
		gameAudio = new GameAudio();
		
		shootArrow = new ShootArrow();
		shootArrow.Init(this);
		
		menuScreen = new MenuScreen();
		menuScreen.Init(this);
	}
	//-------------------------------------
	//nd Start
	//-------------------------------------

	//-------------------------------------
	//Update
	//-------------------------------------
	public void Update() {
		time = Time.time;
		
		// The mouse counts from the bottom-left, the layout from the top-left.
		Vector3 xy = new Vector3(Input.mousePosition.x, screenHeight - Input.mousePosition.y, 0);
		
		if(Input.GetMouseButtonDown(0)) {
			if(gameLevel != null) {
				v3Down = xy;
			} else {
				menuScreen.OnMouseDown(xy);
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
			if(gameLevel != null) {
				Aim(xy);
			} else if(bMenuHidden) {
				menuScreen.ShowButtons();
				bMenuHidden = false;
			} else {
				MenuChoice(menuScreen.OnMouseUp(xy));
			}
		}
		
		if(gameLevel != null) {
			foreach(ArrowShot a in gameLevel.arrows.ToArray()) {
				a.Update();
			}
		}
	}
	//-------------------------------------
	//nd Update
	//-------------------------------------

	private void MenuChoice(MenuClick click) {
		if(click == MenuClick.newgame || click == MenuClick.continuegame) {
			menuScreen.Destroy();
			gameLevel = new GameLevel();
			gameLevel.Init(this);
		} else if(click == MenuClick.options || click == MenuClick.howtoplay) {
			// Their screens are not part of this code.
			menuScreen.HideButtons();
			bMenuHidden = true;
		}
	}

	private void Aim(Vector3 xy) {
		float dx = xy.x - v3Down.x;
		float dy = xy.y - v3Down.y;
		// Layout y grows downwards, so the angle turns clockwise and 90 aims down, as ShootArrow expects.
		// A pandamonium shot is fanned by its pandamania level.
		shootArrow.Fire(Mathf.Atan2(dy, dx) * Mathf.Rad2Deg, Mathf.Sqrt(dx*dx + dy*dy), gameLevel.soPanda,
			arrowType == ArrowType.pandamonium ? gameLevel.iPandamaniaLevel : 0);
	}

	public void LaunchAppCircle() {
		AppCircle.Launch();
	}

	public void LiteUpgradeShow() {
		AppStore.ShowFullVersionOffer();
	}
}
