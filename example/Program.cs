// The start: does the host's part on the engine stand-in. It builds the scenes that the game loads
// and plays one session as a user would, delivering the contacts that the engine's physics would,
// and prints what the screens show. Saved data stays between runs, so a second run remembers the
// best score and skips Help.
using System;
using System.IO;
using UnityEngine;

Host.Echo = false;
Host.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "frog-game"));
Scenes.Register();

Host.Load(Scenes.First);
Show("loading");
Host.Seconds(3.2f);
Show("best score " + Text("count"));
if (GameObject.Find("UpdatePopup")) { Show("an update is on offer: no"); ButtonHandler._obj.NoHandler(); }

ButtonHandler._obj.PlayButton();
Host.Frames(1);
if (Application.loadedLevelName == "HelpScene")
{
	Show("how to play: tap to jump, hold to slow down");
	ButtonHandler._obj.PlayButton();
	Host.Frames(1);
}
Host.Seconds(0.6f);
Show(Text("ScoreLabel") + ", " + Text("BestLabel"));

var frog = PlayerController.instance.gameObject;
Host.Tap(240f, 300f);
Show("the frog jumps");
Host.Collide(frog, GameObject.Find("Right"));
Host.Seconds(0.7f);
if (GameObject.Find("TapAndHold")) Show("tap and hold to slow down");
Host.Press(240f, 300f);
Host.Seconds(0.6f);
Show("the frog slows down");
Host.Release(240f, 300f);
Host.Collide(frog, GameObject.Find("Left"));
for (int fly = 0; fly < 2; fly++)
{
	Host.Trigger(frog, GameObject.Find("PointsObject(Clone)"));
	Show("a fly is eaten: " + Text("ScoreLabel") + ", " + Text("BestLabel"));
	Host.Seconds(0.9f);
	Host.Tap(240f, 300f);
	Host.Collide(frog, GameObject.Find(fly == 0 ? "Right" : "Left"));
}
Host.Seconds(4.5f);
Host.Trigger(frog, PlayerController.instance.BubblesList[0]);
Show("a bubble hits the frog");
Host.Seconds(1.2f);
Show("score " + Text("Score") + ", best " + Text("Best"));

ButtonHandler._obj.MainMenu();
Host.Frames(1);
Show("best score " + Text("count"));
Host.Reset(Application.persistentDataPath);

static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }
static void Show(string screen) { Console.WriteLine("[" + Application.loadedLevelName + "] " + screen); }
