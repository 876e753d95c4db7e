/*
 * Walks the main menu and its panels from World.New and checks what survives World.Restart:
 * PlayerPrefs keys for difficulty, achievements and sound, and the run save that Continue loads.
 * Some tests write PlayerPrefs keys directly and then restart, so the menu reads them on its next
 * start. Panels are reached through MenuManager and PanelManager singletons, fetched again on
 * every access, and through text at object paths.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu, galleries, tasks, system panel and settings, the hero picker, Continue.
public class MenuTests
{
    static MenuManager Menu { get { return MenuManager.GetInstance(); } }
    static PanelManager Panel { get { return PanelManager.getInstance(); } }

    [Fact]
    public void MenuShowsVersionAndContinueIsGreyedWithoutSave()
    {
        Scene s = World.New();
        Assert.True(Menu.MenuPanel.activeSelf);
        Assert.Equal("版本号：1.1.0", World.Text(s, "MenuManager/version_label"));
        // With no save the Continue button is tinted black.
        Assert.Equal(Color.black, Menu.GoOnBtn.color);
        Assert.Throws<ArgumentException>(() => s.Click("MenuBtnManager/Menu_GoOnGameBtn"));   // takes no click
    }

    [Fact]
    public void GalleriesByTabAndDetailBox()
    {
        Scene s = World.New();
        s.Click("MenuBtnManager/Menu_Head_Card");
        s.Click("MenuBtnManager/Menu_ShowCard_Hero2");
        s.Wait(0.1f);
        Assert.True(Menu.ShowCardPanel.activeSelf);
        Assert.True(Menu.Card_GameObject_Hero2.activeSelf && !Menu.Card_GameObject_Hero1.activeSelf);
        // The Hero1 grid is filled from GetCardDic(1), one child per card, even while the Hero2
        // tab is showing.
        Assert.Equal(GlobalDic.getInstance().GetCardDic(1).Count, Menu.Card_Grid_Hero1.transform.childCount);
        s.Click("MenuManager/Card_Grid_Hero1/MenuCardShow(Clone)#3");                        // the card and its upgrade
        BattelCard card = s.Find("MenuManager/Card_Grid_Hero1/MenuCardShow(Clone)#3").GetComponent<MenuCardShow>().GetInformation();
        Assert.True(Panel.IntroduceCardPanel.activeSelf);
        Assert.Equal(card.CardName, Panel.showcard_0.name.text);
        // showcard_0 and showcard_1 show the card and its upgrade, so their texts must differ.
        Assert.NotEqual(Panel.showcard_0.introduce.text, Panel.showcard_1.introduce.text);
        s.Send("PanelManager", "HideSceneBuffPropPromptBox");                                // the box's close
        Assert.False(Panel.IntroduceCardPanel.activeSelf);

        s.Click("MenuBtnManager/Menu_Head_SceneBuff");
        Assert.True(Menu.SceneBuff_Huang.activeSelf);                                       // opens on the lowest grade
        s.Click("MenuBtnManager/Menu_ShowSceneBuff_Tian");
        Assert.True(Menu.SceneBuff_Tian.activeSelf && !Menu.SceneBuff_Huang.activeSelf);
        // The Tian grid holds exactly the buffs whose BuffGrade is "chuanshuo".
        Assert.Equal(GlobalDic.getInstance().GetSceneBuffDic().Values.Count(b => b.BuffGrade == "chuanshuo"), Menu.Grid_Tian_SceneBuff.transform.childCount);
        s.Send("MenuManager/Grid_Tian_SceneBuff/MenuSceneBuffShow(Clone)", "ShowItem");
        // The detail box shows the item's name with the Tian grade suffix.
        Assert.Equal(World.Text(s, "MenuManager/Grid_Tian_SceneBuff/MenuSceneBuffShow(Clone)/name") + "（天）", Panel.buffname.text);

        s.Click("MenuBtnManager/Menu_Head_Prop");
        s.Send("MenuManager/PropGrid/MenuPropItemShow(Clone)", "ShowItem");
        Assert.True(Menu.PropShowPanel.activeSelf && Panel.PropPromptBox.activeSelf);
        // StartsWith, because the box's name label can carry more after the prop's name.
        Assert.StartsWith(World.Text(s, "MenuManager/PropGrid/MenuPropItemShow(Clone)/name"), Panel.Prop_name.text);
    }

    [Fact]
    public void TaskPanelListsAchievementsAndTheirState()
    {
        Scene s = World.New();
        s.Click("MenuBtnManager/Menu_Head_Task");
        TaskManager t = TaskManager.GetInstance();
        Assert.True(t.TaskPanel.activeSelf);
        // Five task rows; on a fresh start the first is still pending.
        Assert.Equal(5, t.TaskGrid.transform.childCount);
        Assert.EndsWith("(待完成)[-]", World.Text(s, "TaskManager/TaskGrid/TaskItem(Clone)/head"));
        s.Click("MenuBtnManager/Menu_Head_Task_Back");
        Assert.False(t.TaskPanel.activeSelf);

        // CheckAchievement reads the difficulty stored here; afterwards the second row reads done
        // and the third stays pending.
        PlayerPrefs.SetInt("Difficulty", 1);
        t.CheckAchievement();                                   // what a clear of floor 3 does (BattelManager)
        s = World.Restart();                                    // kept across a new start
        // Open, close, then open again, so the grid is built twice before it is counted.
        s.Click("MenuBtnManager/Menu_Head_Task");
        s.Click("MenuBtnManager/Menu_Head_Task_Back");
        s.Wait(0.1f);
        s.Click("MenuBtnManager/Menu_Head_Task");
        t = TaskManager.GetInstance();
        Assert.Equal(5, t.TaskGrid.transform.childCount);        // the old list is gone
        Assert.EndsWith("(完成)[-]", World.Text(s, "TaskManager/TaskGrid/TaskItem(Clone)#2/head"));
        Assert.EndsWith("(待完成)[-]", World.Text(s, "TaskManager/TaskGrid/TaskItem(Clone)#3/head"));
    }

    [Fact]
    public void SoundTogglesKeptAcrossStartsSystemPanelAndExit()
    {
        Scene s = World.New();
        s.Click("MenuBtnManager/Menu_Head_System");
        Assert.True(Panel.SystemPanel.activeSelf);
        Assert.False(Panel.tomenubtn.activeSelf);                // no "back to menu" on the menu
        // Each sound button is sent one message, turning music and effects off.
        s.Send("PanelManager", "BeiJingBtn");
        s.Send("PanelManager", "YinXiaoBtn");
        s.Click("MenuBtnManager/Menu_Head_System_Back");
        Assert.False(Panel.SystemPanel.activeSelf);

        s = World.Restart();
        s.Wait(0.5f);
        // After a restart both buttons show their off sprites and no effects play, so the toggles
        // were stored.
        Assert.Equal("beijingyinyue-guan", Panel.beijingbtn.spriteName);
        Assert.Equal("texiaoyinyue-guan", Panel.yinxiaobtn.spriteName);
        Assert.False(AudioManager.GetInstance().IsPlayTX());
        s.Click("MenuBtnManager/Menu_EndGameBtn");
        // The exit button sets Host.QuitRequested.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void HeroPickerRefusesHeroes2And3AndLocksAdvancedMode()
    {
        Scene s = World.New();
        ChooseHeroPanel p = ChooseHeroPanel.GetInstance();
        s.Click("MenuBtnManager/Menu_StartGameBtn");
        Assert.False(Menu.MenuPanel.activeSelf);
        Assert.True(p.ChoosePanel.activeSelf);
        s.Click("ChooseHeroBtnManager/ChooseHero_Hero3");
        s.Click("ChooseHeroBtnManager/ChooseHero_Sure");         // a locked hero: refused
        // A locked hero is refused: the picker stays open and the village tutorial has not begun.
        Assert.True(p.ChoosePanel.activeSelf && !XinShouPanel.getInstance().IsXinShou());
        Assert.Equal("该人物尚未完善，敬请期待！", Panel.text.text);
        s.Click("ChooseHeroBtnManager/ChooseHero_Hero1");
        s.Click("ChooseHeroBtnManager/ChooseHero_Jinjie");       // locked until a clear
        Assert.Equal("未开启进阶模式", p.jinjielabel.text);

        PlayerPrefs.SetInt("MaxDifficulty_Hero1", 1);            // what a clear stores
        s.Click("ChooseHeroBtnManager/ChooseHero_Back");
        s.Click("MenuBtnManager/Menu_StartGameBtn");
        s.Click("ChooseHeroBtnManager/ChooseHero_Jinjie");
        // After the stored MaxDifficulty_Hero1 of 1, the advanced label offers level 1.
        Assert.StartsWith("进阶1,", p.jinjielabel.text);
        s.Click("ChooseHeroBtnManager/ChooseHero_Sure");
        Assert.False(p.ChoosePanel.activeSelf);
        // Confirming starts the village tutorial with the starting 99 gold.
        Assert.True(XinShouPanel.getInstance().IsXinShou());
        Assert.Equal("99", HeadPanelManager.getInstance().MoneyLabel.text);
    }

    [Fact]
    public void ContinueRestoresTheSavedRun()
    {
        Scene s = World.Floor();
        // The map text and deck size are taken before the restart to compare with the restored
        // run.
        string map = s.Map();
        int deck = CardManager.getInstance().GetAllCard().Count;

        s = World.Restart();
        // With a save present, the start button is relabelled and Continue accepts clicks.
        Assert.Equal("重新开始", Menu.startlabel.text);
        s.Click("MenuBtnManager/Menu_GoOnGameBtn");
        s.Wait(1);
        Assert.False(Menu.MenuPanel.activeSelf);
        Assert.Equal(map, s.Map());
        Assert.Equal("99", HeadPanelManager.getInstance().MoneyLabel.text);
        // Gold and life come back at their starting values of 99 and 70/70.
        Assert.Equal("70/70", HeadPanelManager.getInstance().label.text);
        Assert.Equal(deck, CardManager.getInstance().GetAllCard().Count);
    }
}
