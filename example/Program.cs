// The engine's part: makes Main, sets its Inspector fields from the arguments, starts it and feeds it
// the mouse frame by frame from standard input (see README).
using System;
using UnityEngine;

Main main = new Main();
foreach(string arg in args) {
	string[] kv = arg.Split('=');
	switch(kv[0]) {
		case "debug": main.buildMode = BuildMode.Debug; break;
		case "lite": main.buildVersion = BuildVersion.Lite; break;
		case "iphone": Application.platform = RuntimePlatform.IPhonePlayer; break;
		case "fast": main.bFastDevice = true; break;
		case "arrow": main.arrowType = Enum.Parse<ArrowType>(kv[1]); break;
		// Any other argument is stored as an integer preference before Start runs, as
		// 2highestLevel=0 does in the tests.
		default: PlayerPrefs.SetInt(kv[0], int.Parse(kv[1])); break;
	}
}
main.Start();

string line;
while((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(w.Length == 0) {
		continue;
	}
	if(w[0] == "down" || w[0] == "up") {
		// Input lines give y from the top; the engine counts from the bottom, so "down 60 200"
		// becomes a mouse y of 120 on the 320-pixel screen.
		Input.mousePosition = new Vector3(float.Parse(w[1]), main.screenHeight - float.Parse(w[2]), 0);
		Input.buttonDown = w[0] == "down";
		Input.buttonUp = w[0] == "up";
		main.Frame();
	} else if(w[0] == "wait") {
		// Seconds become whole frames: "wait 0.3" at 1/30 s a frame runs 9.
		for(int i = (int)Math.Round(float.Parse(w[1]) / Time.deltaTime); i > 0; i--) {
			main.Frame();
		}
	} else if(w[0] == "screen") {
		foreach(SpriteManager sm in new[] { main.smBackground, main.smUI }) {
			foreach(Sprite s in sm.sprites) {
				if(!s.hidden) {
					// Prints in layout pixels, with the world y negated back so that it counts
					// downwards.
					Console.WriteLine($"{s.name} {s.client.position.x:0.#} {0 - s.client.position.y:0.#} {s.width:0.#} {s.height:0.#}");
				}
			}
		}
	}
}
