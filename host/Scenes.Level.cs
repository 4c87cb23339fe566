// The level and the sandbox: card selection, the lawn, options, the spawner.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void MainMenu()
    {
        Begin();
    }

    static void Level(bool sandbox)
    {
        Begin();
        Managers(0);
        Lawn(true);
    }
}
