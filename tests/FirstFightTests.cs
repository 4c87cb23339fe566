using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in runs the scripts: the first fight of the game, from the start's builder.
public class FirstFightTests
{
    [Fact]
    public void ThePeaShooterKillsTheZombieWithItsPeas()
    {
        Game.Start(Scenes.第一战);
        Data_单位主属性 Unit(string name) => Engine.Objects.Select(o => o.GetComponent<Data_单位主属性>()).FirstOrDefault(u => u != null && u.属性_名字 == name);
        Data_单位主属性 zombie = Unit("普通僵尸"), plant = Unit("豌豆射手");
        Game.Wait(6);
        Assert.True(zombie.抗性_生命值 < zombie.抗性_生命值_上限);
        Assert.True(plant.经验_经验值 > 0);
        Game.Wait(34);
        Assert.True(zombie == null);
        Assert.Equal(300f, plant.抗性_生命值);
    }
}
