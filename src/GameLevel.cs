using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level being played: the panda, the arrows in flight and the state that ShootArrow reads.
/// </summary>
public class GameLevel {
	
	public int volleyLevel = 2;
	public bool aimcharged;
	public int iPandamaniaArrows = 8;
	public int iPandamaniaLevel = 1;
	public bool levelEnd;
	public AimArrow aimArrow;
	public SpriteObject soPanda;
	public List<ArrowShot> arrows = new List<ArrowShot>();
	
	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain) {
		soPanda = new SpriteObject();
		soPanda.Init(csMain, csMain.smUI);
		soPanda.CreateSprite("panda", 48, 48, 0, 0, 40, 180, 1);
		
		aimArrow = new AimArrow();
		aimArrow.soPanda = soPanda;
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
}
