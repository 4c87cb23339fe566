/*
 * Drives the menus, card selection, battle start, options, saved settings, losing and the sandbox
 * through button presses, then checks the UI state, the scene, the game speed, saved preferences
 * and the recorded ad calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu, card selection, the battle's start, options and settings, losing, the sandbox.
public class MenuTests
{
    [Fact]
    public void LanguageIsSavedAndShownAfterTheReload()
    {
        Play.Start(Scenes.主界面);
        // Before the language has ever been chosen, the key is missing and the default of 0 comes
        // back.
        Assert.Equal(0, PlayerPrefs.GetInt("设置_英语", 0));
        Play.Do("press English");
        Assert.Equal(1, PlayerPrefs.GetInt("设置_英语"));
        var menu = Play.Field<Manager_主界面UI管理器>().First();
        Assert.True(menu.UI_选项框_语言_English.isOn);
        Assert.False(menu.UI_选项框_语言_简体中文.isOn);
        // The menu's text changes as soon as the button is pressed, with no reload needed.
        Assert.Contains("Plants vs. Zombies", Game.Show());
        Play.Do("press 关卡", "press 选卡 豌豆射手");
        // The English choice is still in effect after moving to the level, since the card's name
        // shows in English there.
        Assert.Equal("Peashooter", Play.Ui.卡牌介绍_名字.text);
        Assert.Contains("texts: Start Battle", Game.Show());
        // Going back to the main menu and choosing Chinese saves 0 again and restores the Chinese
        // title.
        Play.Do("press 菜单", "press 主菜单", "press 简体中文");
        Assert.Equal(0, PlayerPrefs.GetInt("设置_英语"));
        Assert.Contains("植物大战僵尸", Game.Show());
    }

    [Fact]
    public void MainMenuLeadsToTheLevelAndTheSandboxAndBack()
    {
        Play.Start(Scenes.主界面);
        Play.Do("press 沙盒");
        Assert.True(Play.Ui.沙盒_沙盒模式);
        // The sandbox scene has no spawner at all.
        Assert.Empty(Play.Field<Data_刷怪器>());
        Game.Start(Scenes.主界面);
        Play.Do("press 关卡");
        Assert.Equal(Scenes.关卡, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Speed is 0 while cards are being chosen.
        Assert.Equal(0, Play.Speed);
        Assert.DoesNotContain("no spawner", Game.Show());
        // Game.Command reports a button that is not on the screen instead of pressing it; the
        // main-menu button only shows up once the menu is open.
        Assert.Contains("'主菜单' is not on the screen", Game.Command("press 主菜单"));
        Play.Do("press 菜单", "press 主菜单");
        Assert.Equal(Scenes.主界面, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CardsAreCarriedAndPutBack()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 选卡 豌豆射手");
        Data_UI_卡牌 slot = Play.Ui.UI_携带卡牌框.GetChild(0).GetComponent<Data_UI_卡牌>();
        Assert.Equal("豌豆射手", slot.属性_单位名字);
        Assert.Equal("UI_卡槽_5", slot.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(22, Play.Ui.卡牌介绍_简介.fontSize);
        // Pressing the carried slot returns the card: the slot empties, gets its empty sprite, and
        // the card in the selection frame is no longer marked as chosen.
        Play.Do("press 卡槽 1");
        Assert.Null(slot.属性_单位);
        Assert.Equal("UI_卡槽_14", slot.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(Play.Ui.UI_选择卡牌框.GetChild(0).GetComponent<Data_UI_卡牌>().状态_选中);
        var names = Play.Ui.UI_选择卡牌框.Children().Select(t => t.GetComponent<Data_UI_卡牌>().属性_单位名字).ToList();
        // Choosing every card fills all the carry slots; 8 of them end up marked, and pressing a
        // chosen card again takes it back out (8 to 7).
        foreach (string n in names) Play.Do("press 选卡 " + n);
        Assert.All(Play.Ui.UI_携带卡牌框.Children(), t => Assert.NotNull(t.GetComponent<Data_UI_卡牌>().属性_单位));
        Assert.Equal(8, Play.Ui.UI_选择卡牌框.Children().Count(t => t.GetComponent<Data_UI_卡牌>().状态_选中));
        Play.Do("press 选卡 " + names[0]);
        Assert.Equal(7, Play.Ui.UI_选择卡牌框.Children().Count(t => t.GetComponent<Data_UI_卡牌>().状态_选中));
    }

    [Fact]
    public void TheLongIntroGetsTheSmallerFont()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 选卡 繁花守卫");
        Assert.True(Play.Ui.卡牌介绍_简介.text.Length >= 200);
        // An introduction of 200 characters or more is shown at 18 instead of the usual 22.
        Assert.Equal(18, Play.Ui.卡牌介绍_简介.fontSize);
    }

    [Fact]
    public void FilterButtonsMarkTheChosenKind()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 筛选 技能");
        Assert.Equal(卡牌筛选类型.技能, Play.Ui.卡牌筛选_当前类型);
        var colours = Play.Ui.卡牌筛选_UI.Children().Select(t => t.GetComponent<Data_UI_卡牌筛选框>()).ToDictionary(f => f.属性_卡牌筛选类型, f => f.UI_图像.color);
        // The chosen filter turns grey (0.5), while the others stay white.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), colours[卡牌筛选类型.技能]);
        Assert.Equal(new Color(1, 1, 1), colours[卡牌筛选类型.种植]);
    }

    [Fact]
    public void StartingTheBattleTurnsCarriedCardsIntoBattleCards()
    {
        Play.Start(Scenes.关卡);
        // 晋升 is pressed twice, so it is chosen and then put back, and only 绿化带 stays active.
        Play.Do("press 选卡 豌豆射手", "press 选卡 绿化带", "press 选卡 晋升", "press 选卡 晋升", "press 开始战斗");
        Assert.False(Play.Ui.UI_选卡界面.gameObject.activeSelf);
        Assert.Equal(1, Play.Speed);
        // Carried cards become battle cards once the battle starts, and one interstitial ad call
        // is recorded.
        Assert.True(Play.Carried("豌豆射手").属性_战斗卡牌框);
        Assert.True(Play.Ui.被动技能_绿化带);
        Assert.False(Play.Ui.被动技能_晋升);
        Assert.Equal(new[] { "com.gghelper.boot.AdHelper.showInter" }, AndroidJavaClass.Calls);
    }

    [Fact]
    public void OptionBoxesSetTheGameSpeed()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 加速");
        // Before the battle begins, the speed option refuses to be checked.
        Assert.False(Play.Ui.选项_加速.状态_选中);
        Play.Battle("豌豆射手");
        Play.Do("press 加速");
        Assert.Equal(2, Play.Speed);
        Play.Do("press 加速", "press 暂停");
        Assert.Equal(0, Play.Speed);
        // Opening the menu sets the speed to 0, and closing it gives back 1.
        Play.Do("press 暂停", "press 菜单");
        Assert.Equal(0, Play.Speed);
        Assert.True(Play.Ui.UI_菜单栏.gameObject.activeSelf);
        Play.Do("press 卡牌 豌豆射手");
        Play.Cell(2, 3);
        // Nothing can be planted while the menu is open.
        Assert.Empty(Play.Units());
        Play.Do("press 菜单");
        Assert.Equal(1, Play.Speed);
    }

    [Fact]
    public void SettingsAreKeptAndTakeEffect()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 菜单", "set 显示生命值 0", "set 显示伤害 0", "set 显示种植 0", "set 显示效果 0", "set 音效 0.25");
        Assert.Equal(0, PlayerPrefs.GetInt("设置_显示伤害", 1));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("设置_音效", 1));
        // Reloading the scene reads the saved settings back into the toggles and the slider.
        Game.Start(Scenes.关卡);
        Assert.False(Play.Ui.UI_选项框_显示生命值.isOn);
        Assert.False(Play.Ui.UI_选项框_显示效果.isOn);
        Assert.Equal(0.25f, Play.Ui.UI_滑动条_音效.value);
        Play.Battle("豌豆射手");
        Play.Do("press 卡牌 豌豆射手");
        Play.Cell(2, 3);
        // With planting display off, no cell marker shows after a card is chosen.
        Assert.All(Play.Field<Data_地图格子>(), c => Assert.False(c.UI_标记.gameObject.activeSelf));
        Data_单位主属性 plant = Play.Unit("豌豆射手");
        // With damage display off, a hit of 50 creates no damage number, and the health bar is
        // hidden too.
        输出.输出_伤害(plant.gameObject, null, 50, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.近战, 0, 0);
        Game.Wait(0.1f);
        Assert.Empty(Play.Field<Data_伤害文字>());
        Assert.False(plant.GetComponent<Data_生命值条>().UI_生命值.gameObject.activeSelf);
        输出.输出_音效(new AudioClip("test", 1));
        // The expected 0.125 is half of the saved 0.25.
        Assert.Equal(0.125f, Play.Field<AudioSource>().Last().volume);
        Game.Start(Scenes.沙盒);
        Play.Do("press 卡牌 豌豆射手");
        Play.Cell(2, 3);
        Play.Do("press 卡牌 水壶");
        Play.Cell(2, 3);
        Game.Wait(1);
        // The effect display setting also hides the watering can's visual in the sandbox.
        Assert.False(Play.Field<Buff_水壶效果>().First().transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void AZombieAtTheFailLineLosesTheGameAndRestartReloads()
    {
        Play.Start(Scenes.沙盒);
        // A side-2 zombie facing left is put in column 1, next to the fail line.
        Play.Do("set 阵营2 1", "set 方向左 1", "press 卡牌 普通僵尸");
        Play.Cell(1, 3);
        Game.Wait(10);
        Assert.True(Play.Ui.状态_失败);
        Assert.True(Play.Ui.UI_失败界面.gameObject.activeSelf);
        // Losing pauses the game and brings up the failure screen.
        Assert.Equal(0, Play.Speed);
        Play.Do("press 重新开始");
        // Restarting records one ad call and reloads the scene, which clears the loss and the
        // units.
        Assert.Single(AndroidJavaClass.Calls);
        Assert.False(Play.Ui.状态_失败);
        Assert.Empty(Play.Units());
    }

    [Fact]
    public void SandboxPlacesUnitsWithTheChosenSideDirectionAndStats()
    {
        Play.Start(Scenes.沙盒);
        Play.Do("set 阵营1 0");
        Assert.True(Play.Ui.沙盒_选项框_阵营1.isOn);
        Play.Do("set 阵营2 1");
        // The two side toggles exclude each other.
        Assert.False(Play.Ui.沙盒_选项框_阵营1.isOn);
        Play.Do("press 卡牌 豌豆射手");
        // Choosing a plant fills the health field with the prefab's value.
        Assert.Equal("300", Play.Ui.沙盒_输入框_生命值.text);
        // "-" is not a number, so the attack keeps the prefab's 20, while the health of 999 is
        // used.
        Play.Do("set 方向左 1", "set 生命值 999", "set 攻击力 -");
        Play.Cell(5, 3);
        Play.Cell(6, 3);
        Data_单位主属性 p = Play.Unit("豌豆射手");
        Assert.Equal(2, Play.Units("豌豆射手").Count);
        Assert.Equal(2, p.判断_阵营);
        Assert.Equal(-1, p.移动_前进方向);
        Assert.Equal(999, p.抗性_生命值_上限);
        Assert.Equal(20, p.攻击_伤害);
        Play.Do("press 卡牌 钉耙");
        // Choosing a skill card empties the stat fields.
        Assert.Equal("", Play.Ui.沙盒_输入框_生命值.text);
    }
}
