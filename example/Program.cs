using UnityEngine;
using static Host;

// Plays the check-up level for the first patient through the stand-in engine: each tool is dragged
// onto its target frame by frame, the pump pressed, the oxygen mask clicked, then Next.
GameManager.Instance.CharacterId = 0;
var level = new CheckUpLevel();
Engine.Frame();

Drag(level.Thermometer.gameObject, -1f, 1.4f);
Engine.Run(7f);
System.Console.WriteLine("Thermometer reads " + Text(level.Thermometer.gameObject));

Drag(level.Stethoscope.gameObject, 0.3f, -0.6f);
Engine.Run(8f);

Drag(level.BpCuff.gameObject, 1.5f, -1f);
while (level.BpCuff)
{
    level.BpCuff.ShowAnim();
    Engine.Run(1f);
}
System.Console.WriteLine("BP machine reads " + Text(level.BpMonitor));
Engine.Run(1f);

Drag(level.Cotton.gameObject, -1.5f, -1f, 110);
Engine.Run(1f);
Drag(level.Injection.gameObject, -1.5f, -1f);
Engine.Run(4f);
Drag(level.Mask.gameObject, 0f, -0.2f);
Engine.Run(2f);
Click(-1.76f, 1f);
Engine.Run(5f);

level.CheckUp.onNextClick();
System.Console.WriteLine("Level " + PlayerPrefs.GetInt("Level") + " saved and " + Engine.loadedLevel + " loaded");
