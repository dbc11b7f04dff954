// The start: plays the engine's part. It loads the menu, then runs one frame per line of standard
// input: the keys held in that frame (a d w s space u i o), or "click NAME" to click that object.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
var quit = false;
Application.quitting += () => quit = true;
SceneManager.LoadScene(0);
Engine.Frame();
for (var frame = 1; !quit && Console.ReadLine() is string line; frame++)
{
    var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (keys.Length == 2 && keys[0] == "click")
    {
        var clicked = GameObject.Find(keys[1]);
        if (clicked)
        {
            clicked.SendMessage("OnMouseDown");
            clicked.GetComponent<Options>()?.Click();
        }
        keys = new string[0];
    }
    Engine.Frame(keys);
    Console.WriteLine(Scenes.Status(frame));
}
