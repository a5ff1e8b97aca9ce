// A plain stand-in for the Unity engine's scene loading, not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // Registered by the game's start: a scene is a function that makes its objects.
    public static readonly List<Action> scenes = new List<Action>();

    public static void LoadScene(int sceneBuildIndex)
    {
        PlayerLoop.objects.Clear();
        scenes[sceneBuildIndex]();
    }
}
