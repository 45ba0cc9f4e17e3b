/*
 * Turns an aim angle and power into arrow shots. Fire starts a coroutine on Main that releases one
 * or more arrows 0.05 seconds apart. Each arrow goes through Shoot, which scales, randomizes and
 * clamps the power, converts it to a velocity, adjusts that velocity for device speed, and starts
 * an ArrowShot. Shoot also clears the charged aim after a non-baddie shot. The shooting flag is
 * true while a multi-arrow coroutine is running.
 */
using UnityEngine;
using System.Collections;
using System;

public class ShootArrow {
	private Main main;

	public float inaccuracy;
	public int subduePower = 16;
	public int minimumPower;
	public int maxPower = 200;
	public float arrowFPSCompensate;
	public BaddieType baddieType;
	public bool shooting;

	//for our eyes only
	private float xScale;
	private float yScale;
	private float vX;
	private float vY;
	private float fpscomp;
	
	/// <summary>
	/// Chooses which fan pattern FireCR uses when pl is greater than 3.
	/// </summary>
	public int pandamaniaPass = 1;

	//-------------------------------------
	//Init
	//-------------------------------------
	public void Init(Main csMain) {
		main = csMain;

		if(main.bFastDevice) {
			// Fast devices get a larger factor; Shoot divides this by 30 to scale the arrow's
			// velocity.
			arrowFPSCompensate = 40;	
		} else {
			arrowFPSCompensate = 31;
		}
	}
	//-------------------------------------
	//nd Init
	//-------------------------------------
	
	
	//-------------------------------------
	//Shoot
	//-------------------------------------
	public void Fire(int startx, int starty, float aimAngle, float aimPower, SpriteObject soPanda, 
		ArrowType atType, int pl) {
		
		main.StartCoroutine(FireCR(startx, starty, aimAngle, aimPower, soPanda, atType, pl));
		
	}
	
	public void Fire(float aimAngle, float aimPower, SpriteObject soPanda, 
		ArrowType atType, int pl) {
		// A start of -1,-1 means no explicit start point. Shoot treats any other startx as a
		// pandamania shot.
		main.StartCoroutine(FireCR(-1, -1, aimAngle, aimPower, soPanda, atType, pl));
		
	}
	
	public void Fire(float aimAngle, float aimPower, SpriteObject soPanda, int pl) {

		Fire(aimAngle, aimPower, soPanda, main.arrowType, pl);
		
	}
	
	IEnumerator FireCR(int startx, int starty, float aimAngle, float aimPower, SpriteObject soPanda, 
		ArrowType atType, int pl) { 
		float vang = aimAngle;
		int arrows = 1;
		if(atType == ArrowType.volley) {
			// A volley fires one more arrow than volleyLevel, tripled when the aim is charged:
			// level 2 charged gives 9 arrows.
			arrows = main.gameLevel.volleyLevel + 1;
			if(main.gameLevel.aimcharged) {
				arrows *= 3;	
			}
		}
		
		if(atType == ArrowType.pandamonium) {
			main.pandaMonium = true;
			// A pandamonium shot uses the currently selected arrow type, and regular arrows are
			// replaced by pandamonium arrows.
			atType = main.arrowType;
			if(atType==ArrowType.regular) {
				atType = ArrowType.pandamonium;	
			}
			
			arrows = main.gameLevel.iPandamaniaArrows;
		}
		
		shooting = true;
		for(int i=0; i<arrows; i++) {
			if(main.gameLevel.levelEnd) {
				break;	
			}
			if(atType == ArrowType.volley) {
				// Volley arrows fan upward in 2-degree steps: an aim of 30 gives 30, 32, 34.
				vang = aimAngle + i*2;	
			}
			if(pl>0) {
				if(pl<=3 || pandamaniaPass == 1) {
					aimAngle = 90;
				} else {
					aimAngle = -68;	
				}
				if(pl<=3 || pandamaniaPass == 1) {
					// When pl is greater than 0, the aim above is overridden. For example, with 4
					// arrows from 90 the angles are 90, 80.5, 71 and 61.5. The other pattern
					// starts at -68 and steps by 120/arrows.
					vang = aimAngle - i*(38f/arrows);
				} else {
					vang = aimAngle + i*(120f/arrows);
				}
			}
			Shoot(startx, starty, vang, aimPower, soPanda, false, atType);
			if(arrows>1) {
				main.gameLevel.aimArrow.RotatePanda(vang);	
			}	
			yield return new WaitForSeconds(0.05f);
			// The level-end flag is checked again after the wait, so no arrow is fired after the
			// level ends during the pause.
			if(main.gameLevel.levelEnd) {
				break;	
			}
		}
		shooting = false;
	}
	
	public void Shoot(int startx, int starty, float aimAngle, float aimPower, SpriteObject soChar, bool baddieShot, ArrowType atType) {

		aimPower /= subduePower;
		
		// Example: a power of 320 divided by 16 gives 20, which is then jittered by up to
		// inaccuracy on either side and clamped to the range from minimumPower to maxPower.
		aimPower = UnityEngine.Random.Range(aimPower - inaccuracy, aimPower + inaccuracy);
		
		if(aimPower < minimumPower) {
			aimPower = minimumPower;	
		}
		
		if(aimPower > maxPower) {
			aimPower = maxPower;	
		}

		// Adding 90 degrees gives xScale = cos(angle) and yScale = -sin(angle): an angle of 0
		// fires along +x, and an angle of 90 gives a velocity of about 0 on x and -power on y.
		xScale =  Mathf.Sin((aimAngle + 90)*Mathf.Deg2Rad);
		yScale =  Mathf.Cos((aimAngle + 90)*Mathf.Deg2Rad);
		vX = aimPower * xScale;
		vY = aimPower * yScale;

		
		// This works out to arrowFPSCompensate/30, so 40 scales the velocity by about 1.33 and 31
		// by about 1.03.
		fpscomp = 1f / (30f/arrowFPSCompensate);
		
		vX = vX * fpscomp;
		vY = vY * fpscomp;
		
		ArrowShot a = new ArrowShot();
		a.baddieShot = baddieShot;
		
		// The baddie type comes from this instance's field, not from a parameter, so it must be
		// set before a baddie fires.
		a.baddieType = baddieType;
		if(main.pandaMonium || startx!=-1) {
			a.pandamania = true;
		}
		
		if(baddieType == BaddieType.iceAbominable || baddieType == BaddieType.rvPebbles) {
			a.bossshot = true;
		}
		
		if(main.pandaMonium && !baddieShot && main.gameLevel.iPandamaniaLevel==5 && startx==-1) {
			main.gameAudio.PlaySound(SoundFX.gunshot);
		} else {
			main.gameAudio.PlaySound(SoundFX.shootBow);
		}


		if(baddieType == BaddieType.mtnBatty) { //bats shoot from his torso
			a.Init(startx, starty, 
			main, aimAngle, soChar.trnMain.position.x, soChar.trnMain.position.y-10, 
			vX, vY, fpscomp, atType, main.gameLevel.aimcharged);			
		} else {
			a.Init(startx, starty,
			main, aimAngle, soChar.trnMain.position.x, soChar.trnMain.position.y, 
			vX, vY, fpscomp, atType, main.gameLevel.aimcharged);
		}
		
		if(!baddieShot) {
			// aimcharged was already passed to the shot, so only the player's own shot consumes
			// the charge.
			main.gameLevel.aimcharged = false;
		}
		a.airTime = main.time;
	}
	//-------------------------------------
	//nd Shoot
	//-------------------------------------
}
