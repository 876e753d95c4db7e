/*
 * Drives the ZhengZhan mode through Do step lists and checks both the screens and ZhengZhan.txt,
 * which Saved reads back. Open enters from a new scene; Deck and Monster fill their editors in a
 * fixed order of steps and save. The challenge test needs both to be saved first, because its
 * popup lists the deck and its grid lists the monster.
 */
using UnityEngine;
using Xunit;

// The ZhengZhan deck editor, monster editor, challenge battle and self-made technique wizard.
public class ZhengZhanTests
{
    const string Cards = "MenuManager/Card_Grid_Hero1/MenuCardShow(Clone)#3", Add = "PanelManager/CustomCard_AddBattelCard_Btn";
    /// <summary>
    /// Returns null while nothing has been saved, as the first test asserts.
    /// </summary>
    static SaveType_ZZ Saved() { return DateManager.LoadFile<SaveType_ZZ>(Application.persistentDataPath, "ZhengZhan.txt"); }

    // Each step a click, or "PATH Method" a message (a scene-bound button); then half a second, as the Player runs.
    static void Do(Scene s, params string[] steps)
    {
        foreach (string step in steps)
        {
            string[] w = step.Split(' ');
            // A step with a space is split into a path and a method name, so click paths here hold
            // no spaces.
            if (w.Length == 1) s.Click(step); else s.Send(w[0], w[1]);
            // Every step, click or message, is followed by the same half-second wait.
            s.Wait(0.5f);
        }
    }

    // Menu -> ZhengZhan -> its menu.
    static Scene Open()
    {
        Scene s = World.New();
        Do(s, "MenuBtnManager/Menu_ZhengzhanBtn", "ZhengZhanBtnManager/MenuPanel_EnterBtn");
        return s;
    }

    // In the deck list: a new deck "铁拳" of two copies of the gallery's third card and 10 life, saved.
    static void Deck(Scene s)
    {
        // Cards then Add, done twice, puts two copies of the same card in the deck.
        Do(s, "CustomCardManager/SeeCard_Btn", "UIRoot/UIPopupCreatItemShowPanel(Clone)/AddCard", Cards, Add, Cards, Add,
            "MenuBtnManager/Menu_Head_Card_Back", "UIRoot/UIPopupCreatItemShowPanel(Clone)/BackBtn",
            "CustomCardManager/HP_Btn", "UIRoot/UIPopupChangeHPPanel(Clone)/Value_Btn_10", "UIRoot/UIPopupChangeHPPanel(Clone)/BackBtn");
        World.Name(s, "CustomCardManager/Name_Btn", "铁拳");
        Do(s, "CustomCardManager/CustomCardEnd_Btn");
    }

    // A new monster "山魈": 10 life, action 1 a plain attack of 10, acting 1 each round, saved.
    static void Monster(Scene s)
    {
        Do(s, "ZhengZhanBtnManager/CreateMonster_EnterBtn", "CreatMonster/hp ChangeBtn_HP", "CreatMonster/ValueType/10 Btn",
            "CreatMonster/action_1 ChangeBtn_Action1", "CreatMonster ActionTypeBtn_1", "CreatMonster/ValueType/10 Btn",
            "CreatMonster/round ChangeBtn_Round", "CreatMonster/RoundType/1 Btn", "ZhengZhanBtnManager/CreateMonster_ChangeData_BackBtn");
        World.Name(s, "ZhengZhanBtnManager/CreateMonster_Name", "山魈");
        Do(s, "CreatMonster/CreateMonster_Wancheng_Btn");
    }

    [Fact]
    public void DeckEditorRefusesAnEmptyDeckThenSavesOne()
    {
        Scene s = Open();
        // Finishing a deck with no cards shows an error and writes no file.
        Do(s, "ZhengZhanBtnManager/CustomCardPanel_EnterBtn", "ZhengZhanBtnManager/CustomCardPanel_AddCard", "CustomCardManager/CustomCardEnd_Btn");
        Assert.Equal("卡组不能为空", World.Text(s, "PanelManager/text"));
        Assert.Null(Saved());
        Deck(s);
        Assert.Equal("铁拳", World.Text(s, "CustomCardManager/IndexCard/ZZ_Card_ItemShow(Clone)/index"));
        CustomCard deck = Saved().CustomCardList[0];
        Assert.Equal(new[] { "崩山掌", "崩山掌" }, deck.BattelCardList.ConvertAll(c => c.CardName).ToArray());
        Assert.Equal(10, deck.HP);
        // jifen = 2 × CardMoney + 10 life × 50; e.g. a CardMoney of 100 gives 700.
        Assert.Equal(2 * deck.BattelCardList[0].CardMoney + 10 * 50, deck.jifen);
    }

    [Fact]
    public void MonsterEditorSavesTheMonster()
    {
        Scene s = Open();
        Assert.False(MenuManager.GetInstance().MenuPanel.activeSelf);             // the ZhengZhan menu hides the main menu
        Monster(s);
        Do(s, "ZhengZhanBtnManager/AllMonsterPanel_EnterBtn");
        Assert.Equal("山魈", World.Text(s, "ZhengZhanManager/MonsterGrid/ZZ_Monster_ItemShow(Clone)/MonsterName"));
        Assert.Equal("（未通过）", World.Text(s, "ZhengZhanManager/MonsterGrid/ZZ_Monster_ItemShow(Clone)/State"));
        CustomMonsterInformation m = Saved().CustomMonsterInformationList[0];
        // Round is stored as text with a trailing comma, "1,".
        Assert.Equal(new object[] { 10, "Attack", "10", "1," }, new object[] { m.MaxHP, m.AttackType_1, m.AttackValue_1, m.Round });
    }

    [Fact]
    public void ChallengeWonMarksTheMonsterPassed()
    {
        Scene s = Open();
        Do(s, "ZhengZhanBtnManager/CustomCardPanel_EnterBtn", "ZhengZhanBtnManager/CustomCardPanel_AddCard");
        Deck(s);
        Do(s, "ZhengZhanBtnManager/CustomCardPanel_BackBtn");
        Monster(s);
        // Challenge, then choose the saved deck in the popup, starts the battle.
        Do(s, "ZhengZhanBtnManager/AllMonsterPanel_EnterBtn", "ZhengZhanManager/MonsterGrid/ZZ_Monster_ItemShow(Clone)/TiaozhanBtn",
            "UIRoot/UIPopupChooseCardPanel(Clone)/AllCard/ZZ_Card_ItemShow(Clone)/ChooseBtn");
        s.Wait(2);
        // Both sides begin with 10 life: the deck's and the monster's.
        Assert.Equal("10/10", World.Text(s, "HeadPanelManager/label"));           // the deck's life
        Assert.Equal(10, BattelManager.getInstance().GetLastMonster().GetHP());
        Do(s, "CardManager/HandGrid/SmallCardItem(Clone)");                       // 10 damage: the monster falls
        s.Wait(3);
        // After the win the monster list is shown again.
        Assert.True(ZhengZhanManager.GetInstance().ZhengZhan_AllMonsterPanel.activeSelf);
        int jifen = Saved().CustomCardList[0].jifen;
        // A passed monster's state shows the deck's stored jifen in place of the not-passed mark.
        Assert.Equal("积分：" + jifen, World.Text(s, "ZhengZhanManager/MonsterGrid/ZZ_Monster_ItemShow(Clone)/State"));
        Assert.True(Saved().CustomMonsterInformationList[0].ispass);
    }

    [Fact]
    public void TechniqueWizardPutsTheCardInTheDeck()
    {
        Scene s = Open();
        const string Row = "MainEventPanel/gongfagrid/", Grid = "UIRoot/UIPopupCreatItemShowPanel(Clone)/";
        Do(s, "ZhengZhanBtnManager/CustomCardPanel_EnterBtn", "ZhengZhanBtnManager/CustomCardPanel_AddCard", "CustomCardManager/SeeCard_Btn",
            Grid + "AddZCCard", "UIRoot/UIPopupChooseZCPanel(Clone)/Huang_Btn");
        // Choosing the lowest grade opens the technique panel.
        Assert.True(MainEventPanel.getInstance().gongfapanel.activeSelf);
        // bonus: the first kind, its first value; main effect: the fourth kind, its second value; buff: the second kind, its first value; the special
        Do(s, Row + "MiJiItem(Clone) ChooseType", Row + "MiJiValueItem(Clone) ChooseValue", Row + "MiJiItem(Clone)#4 ChooseType",
            Row + "MiJiValueItem(Clone)#2 ChooseValue", Row + "MiJiItem(Clone)#2 ChooseType", Row + "MiJiValueItem(Clone) ChooseValue",
            Row + "MiJiValueItem(Clone) ChooseValue");
        Assert.Equal("耗能：2.7", World.Text(s, "MainEventPanel/energylabel"));    // 0.3 + 0.9 + 0.4 + 1.1 at the lowest grade
        World.Name(s, "MainEventBtnManager/MainEvent_ZiChuang_Name", "惊雷");
        Do(s, "MainEventBtnManager/MainEvent_ZiChuang_Wancheng_Btn");
        Assert.False(MainEventPanel.getInstance().gongfapanel.activeSelf);
        Assert.Equal("自创▪惊雷", World.Text(s, Grid + "grid/MenuCardShow(Clone)/name"));
        // The finished card shows an energy of 3 for the wizard's 2.7.
        Assert.Equal("3", World.Text(s, Grid + "grid/MenuCardShow(Clone)/energy"));
        // One self-made card at the lowest grade counts 250 toward the deck's total.
        Assert.Equal("共有1张卡牌,总计积分：250", World.Text(s, Grid + "AllCard_Label")); // the lowest grade's price
    }
}
