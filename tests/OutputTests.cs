/*
 * Calls 输出.输出_状态 on a bare unit: a repeated status keeps the longer of the two timers, and poison
 * is not applied while the unit is immune.
 */
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 输出.输出_状态: own code that needs no frame loop.
public class OutputTests
{
    [Fact]
    public void StatusKeepsTheLongerTimerAndPoisonSparesTheImmune()
    {
        Data_单位主属性 unit = new GameObject("unit").AddComponent<Data_单位主属性>();
        foreach (string state in new[] { "晕厥", "水壶", "旗帜" })
        {
            // 4 is applied first and 2 second, so a status that kept the latest call would end at
            // 2, not 4.
            输出.输出_状态(unit, state, 4);
            输出.输出_状态(unit, state, 2);
        }
        Assert.Equal(4f, unit.状态_晕厥);
        Assert.Equal(4f, unit.状态_水壶);
        Assert.Equal(4f, unit.状态_旗帜);

        unit.属性_免疫中毒 = true;
        输出.输出_状态(unit, "中毒_除草剂", 5);
        Assert.Equal(0f, unit.状态_中毒_除草剂);
        unit.属性_免疫中毒 = false;
        输出.输出_状态(unit, "中毒_除草剂", 5);
        Assert.Equal(5f, unit.状态_中毒_除草剂);
    }
}
