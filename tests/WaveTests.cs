/*
 * Starts a level with the start button and tracks the first Data_刷怪器 on the field, checking its 波数
 * against the countdown, the wave interval and 波数_上限.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The spawner's waves (Data_刷怪器).
public class WaveTests
{
    [Fact]
    public void WavesComeInOrderAndStopAtTheLimit()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 开始战斗");
        Data_刷怪器 spawner = Play.Field<Data_刷怪器>().First();
        // Waiting one second less than 首波倒计时 and then 1.1 s more brackets the first wave.
        Game.Wait(Stats.首波倒计时 - 1);
        Assert.Equal(0, spawner.波数);
        Game.Wait(1.1f);
        Assert.Equal(1, spawner.波数);
        Game.Wait(Stats.波次[0].间隔 * 3);
        Assert.Equal(3, Play.Units("普通僵尸").Count);
        Assert.All(Play.Units(), u => Assert.True(u.transform.position.x > 6));
        // With every unit's 抗性_生命值 at 0, the next wave must come within 2.5 s.
        foreach (var z in Play.Units()) z.抗性_生命值 = 0;
        Game.Wait(2.5f);
        Assert.Equal(2, spawner.波数);
        foreach (var _ in Enumerable.Range(0, 30))
        {
            foreach (var z in Play.Units()) z.抗性_生命值 = 0;
            Game.Wait(4);
        }
        Assert.Equal(spawner.波数_上限, spawner.波数);
    }
}
