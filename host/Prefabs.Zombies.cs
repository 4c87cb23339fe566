// The zombies' prefabs, with their limbs and bullets.
using UnityEngine;

public static partial class Prefabs
{
    static void Zombies()
    {
        普通僵尸();
    }
}
