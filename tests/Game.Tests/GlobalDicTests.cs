/*
 * Checks the data tables against the random roller: every code RandomManager draws for each grade
 * and odds kind must resolve to a card, scene buff and prop, and the stored results keep distinct
 * codes. It then checks monster draws on floors 1 to 3, the four named time stones and the
 * advanced-start gifts. It also checks that objects handed out by GlobalDic are copies, so editing
 * one leaves the table as it was. Each test begins with Data(), and GlobalDic.getInstance is
 * called after it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobalDicTests
{
    /// <summary>
    /// Host.Reset comes first, then a new object carrying GlobalDic, so every test reads its tables
    /// from a fresh component.
    /// </summary>
    static GameObject Data()
    {
        Host.Reset();
        GameObject go = new GameObject();
        go.AddComponent<GlobalDic>();
        return go;
    }

    [Fact]
    public void EveryRolledIdResolves()
    {
        GameObject go = Data();
        GlobalDic g = GlobalDic.getInstance();
        RandomManager r = go.AddComponent<RandomManager>();
        go.AddComponent<HeadPanelManager>();
        MainSceneManager floor = go.AddComponent<MainSceneManager>();
        // A fixed seed of 7 makes all 200 rounds draw the same codes on every run.
        r.InitSeet(7);
        var cards = new Dictionary<int, BattelCard>();
        var buffs = new Dictionary<int, SceneBuff>();
        // 商店、时空石、奖励、新手村的随机：每个品阶(type 1-4)和每种概率(randtype 1-3)
        for (int i = 0; i < 200; i++)
            for (int type = 0; type <= 4; type++)
                for (int rt = 1; rt <= 3; rt++)
                {
                    int c = r.GetBattelCard(type, rt), b = r.GetScenebuff(type, rt), p = r.GetProp(type, rt);
                    // Keyed by code, so repeated draws of one code collapse into one entry.
                    cards[c] = g.GetBattelCardByCode(c);
                    buffs[b] = g.GetSceneBuffDicByCode(b);
                    Assert.True(cards[c] != null && buffs[b] != null && g.PropItemDataDicByCode(p) != null, c + "/" + b + "/" + p);
                }
        // 重新抽取的循环按代码去重，所以每个编号的代码都不同
        Assert.Equal(cards.Count, cards.Values.Select(c => c.CardCode).Distinct().Count());
        Assert.Equal(buffs.Count, buffs.Values.Select(b => b.BuffCode).Distinct().Count());
        for (int f = 1; f <= 3; f++)
        {
            // Each AddCengshu moves one floor up, and every monster drawn there must have a code
            // containing an underscore.
            floor.AddCengshu();
            for (int i = 0; i < 30; i++)
                for (int type = 1; type <= 3; type++)
                    Assert.Contains("_", r.GetMonsterIn(type).MonsterCode);
        }
        foreach (string stone in new[] { "普通时空石", "五彩时空石", "镇馆时空石", "不灭时空石" })
            Assert.NotNull(g.YuanShiDicByName(stone));
        // 进阶开局的赠礼（普通开局的由 MapTests.VillageTalksAndGiftsThenFirstFloor 走过）
        Assert.NotNull(g.GetBattelCardByCode(301));
        Assert.NotNull(g.PropItemDataDicByCode(103));
    }

    [Fact]
    public void ClonesAreIndependent()
    {
        Data();
        GlobalDic g = GlobalDic.getInstance();
        BattelCard card = g.GetBattelCardByCode(302);
        card.OrdinaryValue += 3;
        MonsterInformation monster = g.MonsterInformationByCode(101);
        monster.AttackValue_1 = "99";
        SceneBuff buff = g.GetSceneBuffDicByCode(300);
        buff.Value = 5;
        // card.OrdinaryValue - 3 is the table's value; a fresh lookup must still return it after
        // the +3.
        Assert.Equal(card.OrdinaryValue - 3, g.GetBattelCardByCode(302).OrdinaryValue);
        Assert.NotEqual("99", g.MonsterInformationByCode(101).AttackValue_1);
        // Read through the whole dictionary, so the object stored there must differ from the one
        // that was changed.
        Assert.Equal(0, g.GetSceneBuffDic()[300].Value);
    }
}
