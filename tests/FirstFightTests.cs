using System.Linq;
using Xunit;

// The engine stand-in runs the scripts: the first fight of the game, from the start's builder.
public class FirstFightTests
{
    [Fact]
    public void ThePeaShooterKillsTheZombieWithItsPeas()
    {
        Play.Start(Scenes.第一战);
        Data_单位主属性 zombie = Play.Unit("普通僵尸"), plant = Play.Unit("豌豆射手");
        Game.Wait(6);
        Assert.True(zombie.抗性_生命值 < zombie.抗性_生命值_上限);
        Assert.True(plant.经验_经验值 > 0);
        Play.Until(2, () => Play.Field<Data_伤害文字>().Any(d => d.UI_文字.text != ""));
        string shown = Game.Show();
        // The bar's fillAmount appears in the shown text, formatted by Game.N, and each pea shows
        // a damage number of 20.
        Assert.Matches($"普通僵尸 .* bar {Game.N(zombie.GetComponent<Data_生命值条>().UI_生命值条_生命值.fillAmount)} ", shown);
        Assert.Contains("damage number 20", shown);
        Game.Wait(34);
        Assert.True(zombie == null);
        // The plant ends the fight untouched at 300.
        Assert.Equal(300f, plant.抗性_生命值);
    }
}
