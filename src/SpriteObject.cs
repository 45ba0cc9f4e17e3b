using UnityEngine;

/// <summary>
/// One sprite on a sprite manager, placed by its transform: world x right, y up, (x, -y) of the layout point.
/// </summary>
public class SpriteObject {
	
	public Transform trnMain;
	public Sprite sprMain;
	
	private SpriteManager sm;
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain, SpriteManager csSM) {
		sm = csSM;
		trnMain = new Transform();
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	// x, y are the top-left corner in layout pixels; uvX, uvY place the art in the atlas, which the
	// stand-in renderer does not draw.
	public void CreateSprite(string name, int width, int height, int uvX, int uvY, int x, int y, int depth) {
		trnMain.position = new Vector3(x, -y, 0);
		sprMain = sm.AddSprite(name, trnMain, width, height, depth);
	}
	
	public void SetSize(float scale) {
		sprMain.width *= scale;
		sprMain.height *= scale;
	}
	
	public void DestroySprite() {
		sm.RemoveSprite(sprMain);
	}
}
