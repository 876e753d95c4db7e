using System.Linq;
using UnityEngine;
using Xunit;

// A fight on the map, and the boss, the next floor and the end of the run.
public class BattleTests
{
    [Fact]
    public void MapFightHandEnergySkillPropRewardAndDefeat()
    {
        Scene s = World.Floor(3);
        PropPanelManager.getInstance().AddPropItem(GlobalDic.getInstance().PropItemDataDicByCode(3));   // 皇极丹: +50% damage
        World.WalkTo(s, 'm');
        Monster m = BattelManager.getInstance().GetLastMonster();
        Assert.False(BattelManager.getInstance().ShowRoundPanel.label.enabled);   // the round banner's text goes with it
        Assert.Equal("3/3", World.Energy);
        Assert.Equal(5, World.Hand.childCount);

        // the prop, used in the fight, raises what 出拳 shows and deals
        s.Click("PropPanelManager/daoju1");
        s.Send("PropPanelManager", "Use");
        Assert.Equal("", PropPanelManager.getInstance().GetPropList());
        s.Mouse(BattelManager.getInstance().GetHero().gameObject);         // the hero's buffs
        Assert.Equal("攻击强化", PanelManager.getInstance().KeyWordsItemlist[0].head.text);
        SmallCardItem punch = World.Cards.First(c => c.GetInformation().CardName == "出拳");
        Assert.Equal("造成9点伤害", punch.introduce.text);
        int hp = m.GetHP();
        World.Play(s, punch);
        Assert.Equal(hp - 9, m.GetHP());
        Assert.Equal("2/3", World.Energy);
        // skill 2: the next card is free
        s.Send("SkillManager/btn2", "Skill_Btn2");
        s.Send("SkillManager", "AttackSkill");
        World.Play(s, World.Cards[0]);
        Assert.Equal("2/3", World.Energy);
        Assert.Equal(3, World.Hand.childCount);

        // the monster does what its intention showed, then a new hand and full energy
        s.Press("PanelManager/MonsterIntention");
        string intention = PanelManager.getInstance().MonsterIntentionPanel.head.text;
        Assert.Equal(m.GetAttackName(), intention);
        s.Send("BattelManager", "GoTolRound_guaiwu");
        s.Wait(8);
        Assert.Equal(intention, PanelManager.getInstance().move.GetComponent<UILabel>().text);
        Assert.Equal("3/3", World.Energy);
        Assert.Equal(5, World.Hand.childCount);

        // fight on to the win
        for (int round = 0; m.GetHP() > 0 && round < 8; round++)
        {
            foreach (SmallCardItem c in World.Cards.Reverse())
                if (m.GetHP() > 0) World.Play(s, c);
            if (m.GetHP() > 0) { s.Send("BattelManager", "GoTolRound_guaiwu"); s.Wait(8); }
        }
        s.Wait(4);
        Assert.Equal("胜利", PanelManager.getInstance().ocertext.text);
        int money = HeadPanelManager.getInstance().GetMoney(), deck = CardManager.getInstance().GetAllCard().Count;
        string gold = RewardPanel.getInstance().RewardItemList[0].label.text;
        s.Send("RewardPanel/RewardItemList_0", "ChooseItem");
        Assert.Equal("点击获取" + (HeadPanelManager.getInstance().GetMoney() - money) + "金币", gold);
        s.Send("RewardPanel/RewardItemList_1", "ChooseItem");
        s.Send("RewardPanel/left_CardItem", "Btn_Choose");
        Assert.Equal(deck + 1, CardManager.getInstance().GetAllCard().Count);
        s.Send("RewardPanel", "HideRewardPanel");
        s.Wait(2);
        Assert.True(SceenChangeManager.getInstance().IsInMainScene());
        Assert.Equal(ItemType.Route, MoveManager.getInstance().GetObjs(MoveManager.getInstance().Gethero_X(), MoveManager.getInstance().Gethero_Y()).Informtion.ItemType);

        // the next fight, with 1 HP left, is lost: back to the menu
        RandomManager.getInstance().InitSeet(3);                    // the save after a fight seeds from the clock
        HeadPanelManager.getInstance().ChangeNowHP(1);
        World.WalkTo(s, 'm');
        Assert.False(MenuManager.GetInstance().MenuPanel.activeSelf);
        for (int round = 0; round < 4 && PanelManager.getInstance().ocertext.text != "游戏失败"; round++)
        {
            s.Send("BattelManager", "GoTolRound_guaiwu");
            s.Wait(8);
        }
        Assert.Equal("游戏失败", PanelManager.getInstance().ocertext.text);
        Assert.True(MenuManager.GetInstance().MenuPanel.activeSelf);
    }

    [Fact]
    public void BossesLeadToTheNextFloorAndTheThirdEndsTheRun()
    {
        Scene s = World.Floor(5);
        for (int floor = 1; floor <= 3; floor++)
        {
            World.WalkTo(s, 'B');
            Monster boss = BattelManager.getInstance().GetLastMonster();
            Assert.True(boss.GetHP() > 0);
            // the last blow, as a card deals it
            BattelManager.getInstance().StartCoroutine(BattelManager.getInstance().ReduceBlood_One(boss, boss.GetHP()));
            s.Wait(4);
            if (floor == 3) break;
            Assert.Equal(3, RewardPanel.getInstance().RewardItemList.Count(r => r.gameObject.activeSelf));   // gold, cards, treasures
            s.Send("RewardPanel", "HideRewardPanel");
            s.Wait(2);
            RandomManager.getInstance().InitSeet(5);                // the save after a fight seeds from the clock
            s.Click("ItemManager/KuaJie_Btn");
            s.Wait(2);
            Assert.Equal(floor + 1, MainSceneManager.getInstance().GetCengshu());
            Assert.Equal(floor == 1 ? "第二篇" : "第三篇", PanelManager.getInstance().cengshu.text);
        }
        // the run is over: back on the menu, the save cleared, the clear recorded
        Assert.True(MenuManager.GetInstance().MenuPanel.activeSelf);
        Assert.False(s.Find("MenuBtnManager/Menu_GoOnGameBtn").GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Task_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxDifficulty_Hero1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PassBoss"));
    }
}
