// The skills', equipment's and pickups' prefabs (sun, chlorophyll, buff effects, shovel effect).
using UnityEngine;

public static partial class Prefabs
{
    static void Cards()
    {
    }
}
