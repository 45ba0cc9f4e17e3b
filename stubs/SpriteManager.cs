// Stand-in for the sprite batching renderer: keeps its sprites in drawing order and draws nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Sprite {
	public string name;
	public Transform client;
	public float width;
	public float height;
	public int depth;
	public bool hidden;
}

public class SpriteManager {
	public Material material;
	public Renderer renderer = new Renderer();
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(string name, Transform client, float width, float height, int depth) {
		Sprite s = new Sprite { name = name, client = client, width = width, height = height, depth = depth };
		sprites.Add(s);
		return s;
	}

	public void RemoveSprite(Sprite s) { sprites.Remove(s); }

	// Lower depth draws first; equal depths keep the order they were added in.
	public void SortDrawingOrder() { sprites = sprites.OrderBy(s => s.depth).ToList(); }
}
