using UnityEngine;

public enum TextJustify { left }

/// <summary>
/// Text in the UI atlas's alpha font, shown as one sprite as wide as its glyphs.
/// </summary>
public class BitmapFont {
	
	public float typeSpeed;
	public TextJustify textJustify;
	
	private Main main;
	private int uvX;
	private int uvY;
	private int charWidth;
	private int charHeight;
	private SpriteObject soText;
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain) {
		main = csMain;
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	public void CreateAlphaFont(int csUVX, int csUVY, int csCharWidth, int csCharHeight) {
		uvX = csUVX;
		uvY = csUVY;
		charWidth = csCharWidth;
		charHeight = csCharHeight;
	}
	
	public void DisplayString(string text, int x, int y, Color color, bool bShow) {
		soText = new SpriteObject();
		soText.Init(main, main.smUI);
		soText.CreateSprite(text, text.Length * charWidth, charHeight, uvX, uvY, x, y, 0);
		soText.sprMain.hidden = !bShow;
	}
	
	public void Destroy() {
		soText.DestroySprite();
	}
}
