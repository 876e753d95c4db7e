/*
 * Drives a started run's city and chance tiles by clicks and messages on scene objects, then
 * checks labels, gold, the deck, held treasures and the save. Each test builds its own game with
 * World.Floor and a seed, so shop stock, prices and event picks follow that seed, and World.WalkTo
 * reaches tiles by reading the map. Steps within a test depend on the state left by earlier ones,
 * such as gold spent, cards added and treasures held.
 */
using System.Linq;
using Xunit;

// The city's shops, chance events, treasures.
public class CityTests
{
    /// <summary>
    /// Fetches the singleton on each access instead of caching it, so each test reads the instance
    /// of its own game.
    /// </summary>
    static HeadPanelManager Head { get { return HeadPanelManager.getInstance(); } }
    static CardManager Cards { get { return CardManager.getInstance(); } }

    [Fact]
    public void CityShopsThenLeaveAndSave()
    {
        // Seed 5 fixes the stock and prices the gold checks below rely on.
        Scene s = World.Floor(5);
        World.WalkTo(s, 'C');
        Assert.True(CityEventPanel.getInstance().citypanel.activeSelf);
        int deck = Cards.GetAllCard().Count;
        s.Click("CityBtnManager/City_shenwuguan_Btn");                      // card shop: 崩山掌's tip, not shown for 聚气
        s.Send("CardShop/list_2", "SoldOut");
        Assert.True(CardKeyPanel.getInstance().Grid.activeSelf);
        s.Click("CityBtnManager/City_shengwuguan_buyback_Btn");
        s.Send("CardShop/list_0", "SoldOut");                               // buy 聚气 for 50
        Assert.False(CardKeyPanel.getInstance().Grid.activeSelf);
        s.Click("CityBtnManager/City_shenwuguan_buy_Btn");
        // 99 - 50 = 49, one short of the 50 stone, which the refusal at the tianyuange relies on.
        Assert.Equal(49, Head.GetMoney());
        Assert.Equal("聚气", Cards.GetAllCard().Last().CardName);
        s.Click("CityBtnManager/City_shenwuguan_shengji_Btn");              // the first upgrade is free, the next costs 60
        // Gives the panel time to create its CardEventItem clones before one is clicked.
        s.Wait(0.1f);
        s.Click("CardEventPanel/grid/CardEventItem(Clone)");
        Assert.Equal("0", World.Text(s, "CardEventPanel/ShengjiMoney_label"));
        s.Click("CardEventBtnManager/CardEvent_Shengji_Btn");
        Assert.Equal(1, Cards.GetAllCard()[0].NowLimit);
        Assert.Equal("60", World.Text(s, "CardShop/shengjilabel"));
        s.Click("CityBtnManager/City_shengwuguan_yiwang_Btn");              // forget one card, free
        s.Wait(0.1f);
        s.Click("CardEventPanel/grid/CardEventItem(Clone)#2");
        s.Click("CardEventBtnManager/CardEvent_Yiwang_Btn");
        // Back to the starting count: one card bought, one forgotten.
        Assert.Equal(deck, Cards.GetAllCard().Count);

        s.Click("CityBtnManager/City_tianyuange_Btn");                      // a 50 stone with 49 gold: refused
        s.Send("YuanShiPanelManager/grid/YuanShi(Clone)", "BuyBtn");
        Assert.Equal("金币不足！", World.Text(s, "PanelManager/text"));
        s.Click("CityBtnManager/City_linglongge_Btn");                      // a prop for 40, then the free heal
        s.Send("BuffProShop/list_4", "Choose");
        s.Click("CityBtnManager/City_linglongge_buy_Btn");
        Assert.Equal("6", PropPanelManager.getInstance().GetPropList());
        // Dropping HP to 30 makes the free heal visible, since it must bring the label back to the
        // full 70.
        Head.ChangeNowHP(30);
        s.Click("CityBtnManager/City_linglongge_xili_Btn");
        Assert.Equal("70/70", World.Text(s, "HeadPanelManager/label"));
        Assert.Equal("80", World.Text(s, "BuffProShop/XiLiMoneyLabel"));

        s.Click("CityBtnManager/City_Back_Btn");                            // leave: the run is saved
        Assert.False(CityEventPanel.getInstance().citypanel.activeSelf);
        // Read back through DateManager after leaving, so these checks cover what was stored, not
        // just what the panels show.
        SaveType save = DateManager.getInstance().GetData();
        Assert.Equal(9, save.Progress.Money);                               // 99 - 50 - 40: the stone cost nothing
        Assert.Equal(60, save.ShopCardALLItem.Shengji);
        Assert.True(save.ShopCardALLItem.ShopCardItemList[0].issold);
    }

    [Fact]
    public void ChanceTilesOpenSmallAndBigEvents()
    {
        Scene s = World.Floor(7);
        MainEventPanel p = MainEventPanel.getInstance();
        World.WalkTo(s, '?');                                               // a small event: two choices
        Assert.True(p.JiYuanPanel1.activeSelf);
        // The event panel stops map movement until it is hidden, which is checked again after
        // hiding.
        Assert.False(MoveManager.getInstance().IsCanMove());
        Assert.Equal("山间药农", p.jiyuanname.text);
        s.Click("MainEventBtnManager/MainEvent_JiYuan_Btn2_Hide");
        Assert.Equal("你接过灵药，小心收好。", p.jiyuantalk.text);
        Assert.Equal("1", PropPanelManager.getInstance().GetPropList());
        s.Click("MainEventBtnManager/MainEvent_JiYuan_Hide");
        Assert.False(p.JiYuanPanel1.activeSelf);
        Assert.True(MoveManager.getInstance().IsCanMove());

        World.WalkTo(s, '?');                                               // a big event: rows of goods, one to take
        Assert.Equal("隐世山庄", p.jiyuanname.text);
        Assert.False(MainEventBtnManager.getInstance().MainEvent_JiYuan_Btn2_Hide.activeSelf);
        // The second goods row; its label carries NGUI underline tags around the name.
        string row = "MainEventPanel/jiyuangrid/JiYuan_JiangShangItem(Clone)#2";
        Assert.Equal("2.[u]观势[/u]", World.Text(s, row + "/wupin"));
        s.Send(row, "BtnActive");
        s.Wait(0.1f);
        // Taking the row adds card ID 8 to the end of the deck and empties the grid.
        Assert.Equal(8, Cards.GetAllCard().Last().CardID);
        Assert.Equal(0, p.jiyuangrid.transform.childCount);
        Assert.Equal("你谢过庄主，带着所选之物告辞。", p.jiyuantalk.text);
    }

    /// <summary>
    /// Gain goes through AddSceneBuff so the duplicate and grade rules under test apply; Owned
    /// lists buff numbers in held order, which the array checks compare exactly.
    /// </summary>
    static void Gain(int n) { Head.AddSceneBuff(GlobalDic.getInstance().GetSceneBuffDicByCode(n)); }
    static int[] Owned() { return Head.GetSceneBuffList().Select(b => b.GetData().BuffNumber).ToArray(); }

    [Fact]
    public void TreasuresGainReplaceDuplicatesAndEffects()
    {
        Scene s = World.Floor(9);
        World.WalkTo(s, 'C');
        s.Click("CityBtnManager/City_linglongge_Btn");                      // buy 铁布衫 for 70: on the head bar
        s.Send("BuffProShop/list_1", "Choose");
        s.Click("CityBtnManager/City_linglongge_buy_Btn");
        // Buff 0 is held before the purchase; 2 is the one bought.
        Assert.Equal(new[] { 0, 2 }, Owned());
        // 99 - 70 = 29.
        Assert.Equal(29, Head.GetMoney());
        Gain(2);                                                            // rewards, events, stones: a duplicate is half its price in gold
        // 35 is half of the 70 paid for buff 2.
        Assert.Equal(29 + 35, Head.GetMoney());
        Gain(101);                                                          // 生命祝福: max HP +10
        Assert.Equal("70/80", World.Text(s, "HeadPanelManager/label"));
        Gain(109);                                                          // body treasures: a higher grade replaces
        Gain(201);
        Assert.Equal(new[] { 0, 2, 101, 201 }, Owned());
        Gain(109);                                                          // a lower one is refused, for half the held one's price
        Assert.Equal(new[] { 0, 2, 101, 201 }, Owned());
        // 64 from before plus 90, half the held body treasure's price, so that treasure is priced
        // at 180.
        Assert.Equal(64 + 90, Head.GetMoney());

        s.Click("CityBtnManager/City_Back_Btn");                            // in a fight 铁布衫 gives 1 强健
        World.WalkTo(s, 'm');
        // The QiangJian buff's label shows its stack count.
        Assert.Equal("1", BattelManager.getInstance().GetHero().GetBuff("QiangJian").value.text);

        for (int n = 1; n <= 10; n++) Gain(n);                             // every common held: a stone's forced common still comes
        // Filtered to 1 to 10 and sorted, so the held 0, 2, 101 and 201 and the order of gaining
        // do not matter.
        Assert.Equal(Enumerable.Range(1, 10), Owned().Where(n => n >= 1 && n <= 10).OrderBy(n => n));
        // Even with every common held, this draw must still return a common, from 1 to 10.
        Assert.InRange(RandomManager.getInstance().GetScenebuff(1, 1), 1, 10);
    }
}
