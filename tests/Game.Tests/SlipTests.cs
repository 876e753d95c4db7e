using Xunit;

// Slips, each through the path a user takes (the full prop bar's gold is MapTests.TimeStoneWithAFullPropBarPaysGold, the ZhengZhan menu ZhengZhanTests.MonsterEditorSavesTheMonster).
public class SlipTests
{
    [Fact]
    public void DiscountedCardCostsThePriceShown()
    {
        Scene s = World.Floor(5);
        HeadPanelManager.getInstance().AddSceneBuff(GlobalDic.getInstance().GetSceneBuffDicByCode(100)); // 名震江湖: shop discount
        World.WalkTo(s, 'C');
        s.Click("CityBtnManager/City_shenwuguan_Btn");
        s.Send("CardShop/list_0", "SoldOut");
        Assert.Equal("35", World.Text(s, "CardShop/moneylabel"));
        s.Click("CityBtnManager/City_shenwuguan_buy_Btn");
        Assert.Equal(99 - 35, HeadPanelManager.getInstance().GetMoney());
    }
}
