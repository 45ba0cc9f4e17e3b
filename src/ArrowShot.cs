using UnityEngine;

public enum BaddieType { none, iceAbominable, rvPebbles, mtnBatty }

/// <summary>
/// One arrow in flight: it starts at its shooter, falls a little more each frame and is gone once off
/// the screen's sides or bottom.
/// </summary>
public class ArrowShot {
	
	public bool baddieShot;
	public BaddieType baddieType;
	public bool pandamania;
	public bool bossshot;
	public float airTime;
	public SpriteObject soArrow;
	
	private Main main;
	private float vX;
	private float vY;
	private float fpscomp;
	private const float gravity = 0.25f;
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(int startx, int starty, Main csMain, float aimAngle, float x, float y,
		float csVX, float csVY, float csFpscomp, ArrowType atType, bool bCharged) {
		main = csMain;
		vX = csVX;
		vY = csVY;
		fpscomp = csFpscomp;
		
		// x, y are the shooter's world position; startx, starty a layout point.
		if(startx != -1) {
			x = startx;
			y = -starty;
		}
		soArrow = new SpriteObject();
		soArrow.Init(main, main.smUI);
		soArrow.CreateSprite(atType + "Arrow", 32, 8, 0, 0, (int)x, (int)-y, 2);
		soArrow.trnMain.eulerAngles = new Vector3(0, 0, -aimAngle);
		
		main.gameLevel.arrows.Add(this);
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	//-------------------------------------
	//Update
	//-------------------------------------
	public void Update() {
		Vector3 pos = soArrow.trnMain.position;
		pos.x += vX;
		pos.y += vY;
		soArrow.trnMain.position = pos;
		vY -= gravity * fpscomp;
		
		if(pos.x < 0 || pos.x > main.screenWidth || -pos.y > main.screenHeight) {
			soArrow.DestroySprite();
			main.gameLevel.arrows.Remove(this);
		}
	}
	//-------------------------------------
	//nd Update
	//-------------------------------------
}
