using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: loads the menu, then plays one command a line from standard input until the input
// ends or the game quits.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Host.Run(line, Console.Out);
}
