using UnityEngine;

/// <summary>
/// The aim: turns the panda to the angle it shoots at.
/// </summary>
public class AimArrow {
	
	public SpriteObject soPanda;
	
	public void RotatePanda(float angle) {
		// The aim angle turns clockwise on screen, a transform's z anticlockwise.
		soPanda.trnMain.eulerAngles = new Vector3(0, 0, -angle);
	}
}
