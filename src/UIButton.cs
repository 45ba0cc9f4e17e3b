using UnityEngine;

/// <summary>
/// A button sprite that reports a press, and a release on the button it was pressed on. A hidden
/// button takes no input.
/// </summary>
public class UIButton {
	
	public SpriteObject soNormal;
	
	private Main main;
	private SpriteManager sm;
	private string name;
	private bool bPressed;
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain, SpriteManager csSM, string csName) {
		main = csMain;
		sm = csSM;
		name = csName;
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	public void CreateNormal(int width, int height, int uvX, int uvY, int x, int y, int depth) {
		soNormal = new SpriteObject();
		soNormal.Init(main, sm);
		soNormal.CreateSprite(name, width, height, uvX, uvY, x, y, depth);
	}
	
	public void Hide() {
		soNormal.sprMain.hidden = true;
	}
	
	public void Show() {
		soNormal.sprMain.hidden = false;
	}
	
	public void Destroy() {
		soNormal.DestroySprite();
	}
	
	private bool Hit(Vector3 xy) {
		Sprite s = soNormal.sprMain;
		float x = soNormal.trnMain.position.x;
		float y = -soNormal.trnMain.position.y;
		return !s.hidden && xy.x >= x && xy.x < x + s.width && xy.y >= y && xy.y < y + s.height;
	}
	
	public bool OnMouseDown(Vector3 xy) {
		bPressed = Hit(xy);
		return bPressed;
	}
	
	public bool OnMouseUp(Vector3 xy) {
		bool bClicked = bPressed && Hit(xy);
		bPressed = false;
		return bClicked;
	}
}
