/*
 * Drives the game scene through the World and Scene helpers (clicks on object paths, messages,
 * waits) and checks panels, labels, hero position, gold, props and the Normal.txt save. Each test
 * starts from World.Village or World.Floor. The static properties call getInstance on every
 * access, so they always follow the scene the current test built.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The village tutorial, card upgrade/forget, time stones, the map, props on the map.
public class MapTests
{
    static XinShouPanel XinShou { get { return XinShouPanel.getInstance(); } }
    static HeadPanelManager Head { get { return HeadPanelManager.getInstance(); } }
    static PropPanelManager Props { get { return PropPanelManager.getInstance(); } }
    static MoveManager Move { get { return MoveManager.getInstance(); } }

    [Fact]
    public void VillageTalksAndGiftsThenFirstFloor()
    {
        Scene s = World.Village();
        s.Click("XinShouBtnManager/XinShou_Baishitong_Btn");                        // two lines, "continue" between
        s.Wait(0.2f);
        Assert.True(XinShou.talkpanel.activeSelf && XinShou.jixubtn.activeSelf);
        Assert.Equal("百事通", XinShou.modelname.text);
        s.Click("XinShouBtnManager/XinShou_Goalk_Btn");
        Assert.StartsWith("世间有一石名唤时空石", XinShou.modeltalk.text);
        Assert.False(XinShou.jixubtn.activeSelf);
        s.Click("XinShouBtnManager/XinShou_shenmiren_2_Btn");                       // the beggar's gift, once
        s.Click("XinShouBtnManager/XinShou_shenmiren_2_Yes_Btn");
        s.Click("XinShouBtnManager/XinShou_shenmiren_2_Btn");
        s.Click("XinShouBtnManager/XinShou_shenmiren_2_Yes_Btn");
        s.Wait(0.2f);
        Assert.Equal("你我缘分已尽", XinShou.modeltalk.text);
        // Buff 300 follows the 0 entry just once, although the gift is asked for twice.
        Assert.Equal(new[] { 0, 300 }, Head.GetSceneBuffList().Select(b => b.GetData().BuffNumber));
        for (int i = 0; i < 3; i++) s.Click("XinShouBtnManager/XinShou_shenmiren_Btn");   // the third visit shows a hidden card
        s.Send("XinShouPanel/yincang", "XinShouYincang");
        // The hidden card is appended last, so the deck's final CardID is 205.
        Assert.Equal(205, CardManager.getInstance().GetAllCard().Last().CardID);

        s.Click("XinShouBtnManager/XinShou_chuangdangjianghu_Btn");
        s.Wait(1);
        Assert.False(XinShou.XinShou_Panel.activeSelf);
        // Entering the world closes the village panel and starts the first floor with the hero at
        // (1,1).
        Assert.Equal("第一篇", PanelManager.getInstance().cengshu.text);
        Assert.Equal(new[] { 1, 1 }, new[] { Move.Gethero_X(), Move.Gethero_Y() });
        // The run save has been written and holds the beggar's buff code.
        Assert.Contains("_300", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Normal.txt")));
    }

    [Fact]
    public void PriestUpgradesACardForFree()
    {
        Scene s = World.Village();
        CardEventPanel panel = CardEventPanel.getInstance();
        s.Click("XinShouBtnManager/XinShou_jisi_Btn");
        s.Click("XinShouBtnManager/XinShou_Shengji_Btn");
        s.Wait(0.1f);
        Assert.True(panel.cardeventpanel.activeSelf);
        Assert.Equal("确定升级的卡牌", panel.label.text);
        // The card is read before the click, so the same object can be checked after the upgrade.
        string item = "CardEventPanel/grid/CardEventItem(Clone)#9";
        BattelCard card = s.Find(item).GetComponent<CardEventItem>().GetInformation();
        s.Click(item);                                                               // before and after
        Assert.True(panel.shengjipanel.activeSelf);
        // The preview shows 10 damage now and 14 after the upgrade.
        Assert.Equal("造成10点伤害,附加[ff0000]破绽[-],持续1回合", panel.nocard.introduce.text);
        Assert.Equal("造成14点伤害,附加[ff0000]破绽[-],持续1回合", panel.upcard.introduce.text);
        s.Click("CardEventBtnManager/CardEvent_Shengji_Btn");
        s.Wait(0.2f);
        // One upgrade sets NowLimit to 1; the card is in the full deck and no longer among the
        // not-yet-owned cards.
        Assert.Equal(1, card.NowLimit);
        Assert.Contains(card, CardManager.getInstance().GetAllCard());
        Assert.DoesNotContain(card, CardManager.getInstance().GetAllNoCard());
        Assert.False(panel.cardeventpanel.activeSelf || panel.shengjipanel.activeSelf);
        // The chooser grid is emptied once the panel closes.
        Assert.Equal(0, panel.grid.transform.childCount);
        // Still the starting 99 gold, so the upgrade cost nothing.
        Assert.Equal("99", Head.MoneyLabel.text);
        Assert.Equal("江湖险恶，万分小心。", XinShou.modeltalk.text);               // the priest's gift is taken
    }

    const int SeedForPropStone = 2;                                              // the priest's stone holds a prop

    [Fact]
    public void TimeStoneWithAFullPropBarPaysGold()
    {
        // The seed fixes which stone the priest gives, so this roll yields a prop rather than
        // something else.
        Scene s = World.Village(SeedForPropStone);
        // Three copies of prop 5 fill the bar, which GetPropList shows as "5_5_5".
        for (int i = 0; i < 3; i++) Props.AddPropItem(GlobalDic.getInstance().PropItemDataDicByCode(5));   // found earlier
        s.Click("XinShouBtnManager/XinShou_jisi_Btn");
        s.Click("XinShouBtnManager/XinShou_Shikongshi_Btn");
        GetPropPanel stone = GetPropPanel.getInstance();
        // The shown prop is found in the table by the name on the panel.
        PropItemData shown = GlobalDic.getInstance().GetPropItemDataDic().Values.First(p => p.Name == stone.name.text);
        Assert.Equal(shown.Introduce, stone.introduce.text);
        s.Send("GetPropPanel", "YesBtn");
        s.Wait(0.2f);
        Assert.Equal("道具栏已满，转换为适量金币", PanelManager.getInstance().text.text);
        // Gold becomes 99 plus half of PropMoney in integer division; e.g. a PropMoney of 35 gives
        // 99 + 17, shown as "116".
        Assert.Equal((99 + shown.PropMoney / 2).ToString(), Head.MoneyLabel.text);
        // The bar is unchanged; the stone's prop was converted instead of added.
        Assert.Equal("5_5_5", Props.GetPropList());
        Assert.Equal("江湖险恶，万分小心。", XinShou.modeltalk.text);
    }

    [Fact]
    public void MapTipsPathAndTheCity()
    {
        Scene s = World.Floor(2);
        s.Mouse(s.Tile(0, 3));                                                       // a wall: a tip, no walk
        s.Wait(2);
        Assert.Equal("结界，不可移动", ItemManager.getInstance().GroundTipsLabel.text);
        // After the wall tip the hero still stands at (1,1).
        Assert.Equal(new[] { 1, 1 }, new[] { Move.Gethero_X(), Move.Gethero_Y() });
        Item city = World.WalkTo(s, 'C');                                            // a path around the monsters
        Assert.Equal("城市，重要的交易场所", ItemManager.getInstance().GroundTipsLabel.text);
        // Grid coordinates and world position of the hero both match the city's item.
        Assert.Equal(new[] { city.Informtion.x, city.Informtion.y }, new[] { Move.Gethero_X(), Move.Gethero_Y() });
        Assert.Equal(city.transform.position, BattelManager.getInstance().GetHero().transform.position);
        Assert.True(CityEventPanel.getInstance().citypanel.activeSelf);
        // The open city panel stops movement on the map.
        Assert.False(Move.IsCanMove());
    }

    [Fact]
    public void HealingPropUsedOnTheMap()
    {
        Scene s = World.Floor();
        // HP ends at 40 of 70, since one +10 use shows "50/70".
        Head.ChangeNowHP(40);                                                        // hurt on the way
        Props.AddPropItem(GlobalDic.getInstance().PropItemDataDicByCode(1));         // 三芒丹: +10 HP
        s.Click("PropPanelManager/daoju1");
        Assert.True(Props.OperationPanel.activeSelf);
        Assert.Equal(GlobalDic.getInstance().PropItemDataDicByCode(1).Introduce, Props.introduce.text);
        Assert.True(Props.UseBtn.GetComponent<BoxCollider>().enabled);
        // The open operation panel stops map movement until the prop is used.
        Assert.False(Move.IsCanMove());
        s.Send("PropPanelManager", "Use");
        Assert.Equal("50/70", Head.label.text);
        // The only prop is consumed, so the list string is empty and movement is allowed again.
        Assert.Equal("", Props.GetPropList());
        Assert.False(Props.OperationPanel.activeSelf);
        Assert.True(Move.IsCanMove());
    }
}
