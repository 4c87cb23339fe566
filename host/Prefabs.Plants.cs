// The plants' prefabs, with their bullets and effects.
using UnityEngine;

public static partial class Prefabs
{
    static void Plants()
    {
        豌豆射手();
    }
}
