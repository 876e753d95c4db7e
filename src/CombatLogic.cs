using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The rules of a fight: what a card does, battle buffs, kills and the end of a fight, and the
/// effects of the held treasures.
/// </summary>
public class CombatLogic : MonoBehaviour {

    static CombatLogic instance;

    BattelCard HandCard;          //最后打出的牌
    string MiJi;                  //上一张秘笈的流派, null: 连招已断
    bool Skill1;                  //武道通神: 秘笈效果直接触发
    bool shengli;                 //本场胜利已处理
    List<Monster> DeadList = new List<Monster>();
    int hundunnub;                //混沌战体本场触发次数

    void Awake()
    {
        instance = this;
    }

    public static CombatLogic getInstance()
    {
        return instance;
    }

    #region 出牌

    /// <summary>
    /// Carries out a card played from the hand; x is the energy an X card (Energy 250) took.
    /// </summary>
    public void UseCard(BattelCard card, int x)
    {
        Hero hero = BattelManager.getInstance().GetHero();
        Monster monster = BattelManager.getInstance().GetLastMonster();
        bool up = card.NowLimit == 1;
        int value = up ? card.UpgradeValue : card.OrdinaryValue;
        string school = null;
        if (card.QuanFa == null)
        {
            // a card of value 0 only gives its buff
            if (value > 0 && card.CardTarget == CardTarget.Need)
            {
                int times = card.Energy == 250 ? x : 1;
                for (int i = 0; i < times; i++)
                    Hit(monster, value);
            }
            if (value > 0 && card.CardTarget == CardTarget.Not)
            {
                hero.AddArmor(value);
            }
        }
        else
        {
            QuanFa quanfa = card.QuanFa;
            school = card.CardName.Split('▪')[0];
            int jiashang = 0;
            // 同一流派的秘笈接连打出(或武道通神开启)时触发秘笈效果
            if (Skill1 || MiJi == school)
            {
                int bonus = up ? quanfa.QuanFaUpgradeValue : quanfa.QuanFaOrdinaryValue;
                switch (quanfa.QuanFaType)
                {
                    case "JiaShang": jiashang = bonus; break;
                    case "JiaNeng": CardManager.getInstance().AddEnergy(bonus); break;
                    case "ChouPai": Draw(bonus); break;
                    case "HuJia": hero.AddArmor(bonus); break;
                    case "Liliang":
                    case "HuoLi":
                    case "JiZhi":
                    case "QiangJian":
                        AddBuff_1(new string[] { quanfa.QuanFaType, bonus.ToString() }, hero, true, true);
                        break;
                }
            }
            switch (quanfa.Zhuti)
            {
                case "HuJia": hero.AddArmor(value); break;
                case "JiaNeng": CardManager.getInstance().AddEnergy(value); break;
                case "ChouPai": Draw(value); break;
                case "DanShang": Hit(monster, value + jiashang); break;
                case "QunShang": HitAll(value + jiashang); break;
                case "DanShang_QuanNeng":
                case "QunShang_QuanNeng":
                    int times = card.Energy == 250 ? x : CardManager.getInstance().SpendAllEnergy();
                    if (up)
                        times++;
                    for (int i = 0; i < times; i++)
                    {
                        if (quanfa.Zhuti == "DanShang_QuanNeng")
                            Hit(monster, value + jiashang);
                        else
                            HitAll(value + jiashang);
                    }
                    break;
            }
        }
        string buff = up ? card.UpgradeBuff : card.OrdinaryBuff;
        if (!string.IsNullOrEmpty(buff))
        {
            GiveBuff(buff.Split(','), hero, BattelManager.getInstance().GetAllMonster());
        }
        MiJi = school;
        HandCard = card;
    }

    void Hit(Monster monster, int value)
    {
        BattelManager.getInstance().GetHero().PlayOneAttack();
        int harm = BattelManager.getInstance().ComputationalHarmValue(BattelManager.getInstance().GetHero(), monster, value);
        StartCoroutine(BattelManager.getInstance().ReduceBlood_One(monster, harm));
        // 荆棘: the hero takes damage equal to the monster's layers, once per hit.
        BattelBuffItem jingji = monster.GetBuff("JingJi");
        if (jingji != null)
            BattelManager.getInstance().HeroReduceBlood(jingji.GetItem().value, null);
    }

    void HitAll(int value)
    {
        List<Monster> list = BattelManager.getInstance().GetAllMonster();
        for (int i = 0; i < list.Count; i++)
            Hit(list[i], value);
    }

    void Draw(int nub)
    {
        StartCoroutine(CardManager.getInstance().DrawCard(true, nub, false));
    }

    /// <summary>
    /// AddHarm_Defender and ReduceHarm_Attacker weaken the monsters; every other buff is the hero's.
    /// </summary>
    void GiveBuff(string[] v, Hero hero, List<Monster> monsters)
    {
        if (v[0] == "AddHarm_Defender" || v[0] == "ReduceHarm_Attacker")
        {
            for (int i = 0; i < monsters.Count; i++)
                AddBuff_1(v, monsters[i], true, false);
        }
        else
        {
            AddBuff_1(v, hero, true, true);
        }
    }

    public BattelCard GetHandCard()
    {
        return HandCard;
    }

    public void HandCardToNull()
    {
        HandCard = null;
    }

    public void MiJiToNull()
    {
        MiJi = null;
    }

    /// <summary>
    /// 武道通神: for this round every technique gets its bonus; closes when its buff goes.
    /// </summary>
    public void Skill_1_Open()
    {
        Skill1 = true;
        AddBuff_1(new string[] { "wudaotongshen", "1" }, BattelManager.getInstance().GetHero(), true, true);
    }

    #endregion

    #region buff

    /// <summary>
    /// Gives "Code,N" to target. ishero: the player's side gives it (a card, a prop, a treasure),
    /// not a monster. isbuff: it helps the target; otherwise it is an enemy's debuff, which one
    /// layer of the target's BiXie wards off.
    /// </summary>
    public void AddBuff_1(string[] v, BasicAttribute target, bool ishero = false, bool isbuff = false)
    {
        int nub = int.Parse(v[1]);
        switch (v[0])
        {
            case "JianXue": BattelManager.getInstance().HeroReduceBlood_zhenshi(nub, ishero); return;
            case "JiaXue": BattelManager.getInstance().AddBlood_One(target, nub); return;
            case "JiaNeng": CardManager.getInstance().AddEnergy(nub); return;
            case "ChouPai": Draw(nub); return;
        }
        if (!isbuff)
        {
            BattelBuffItem bixie = target.GetBuff("BiXie");
            if (bixie != null)
            {
                target.ClearBattelBuffItem(bixie);
                return;
            }
        }
        BattelBuff buff = GlobalDic.getInstance().GetBattelBuffByCode(v[0], true);
        if (buff == null)
            return;
        // 回合触发的buff
        switch (buff.BuffCode)
        {
            case "HuiFu": buff.tickEvent = n => BattelManager.getInstance().AddBlood_One(target, n); break;
            case "eyunzuzhou": buff.tickEvent = n => Hurt(target, n); break;
            case "zulongxuemai": buff.tickEvent = n => AddBuff_1(new string[] { "Liliang", "1" }, target, ishero, true); break;
            case "HuoLi": buff.tickEvent = n => CardManager.getInstance().AddEnergy(n); break;
            case "JiZhi": buff.tickEvent = n => Draw(n); break;
            case "wudaotongshen": buff.tickEvent = n => Skill1 = false; break;
        }
        target.AddBattelBuff(buff, nub);
        CardManager.getInstance().ChangeALLAttackCard();
    }

    void Hurt(BasicAttribute target, int nub)
    {
        Monster monster = target as Monster;
        if (monster == null)
            BattelManager.getInstance().HeroReduceBlood_zhenshi(nub, false);
        else
            StartCoroutine(BattelManager.getInstance().ReduceBlood_One(monster, nub));
    }

    #endregion

    #region 击杀与战斗结束

    /// <summary>
    /// Records the monsters a blow has brought to 0.
    /// </summary>
    public void MonsterTodea()
    {
        List<Monster> list = BattelManager.getInstance().GetAllMonster();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetHP() <= 0 && !DeadList.Contains(list[i]))
                DeadList.Add(list[i]);
        }
    }

    public bool MonsterIsDead()
    {
        return DeadList.Count >= BattelManager.getInstance().GetMonsterCount();
    }

    /// <summary>
    /// Asked once every monster is dead: the first blow handles the win, later ones are told so.
    /// </summary>
    public bool isshengli()
    {
        bool handled = shengli;
        shengli = true;
        return handled;
    }

    /// <summary>
    /// A kill may drop a prop (20%) into the prop bar.
    /// </summary>
    public void GetProp()
    {
        if (RandomManager.getInstance().PercentIsTrue(20))
        {
            PropPanelManager.getInstance().AddPropItem_ShiKongShi(GlobalDic.getInstance().PropItemDataDicByCode(RandomManager.getInstance().GetProp()));
        }
    }

    /// <summary>
    /// hunluanjingti: a monster left with n HP or less dies.
    /// </summary>
    public void IsDaed(int n)
    {
        Monster monster = BattelManager.getInstance().GetLastMonster();
        if (monster.GetHP() <= n)
            monster.ReduceHP_zhenshi(monster.GetHP());
    }

    /// <summary>
    /// 战斗开始和结束时重置战斗状态
    /// </summary>
    public void ToEnd()
    {
        DeadList.Clear();
        shengli = false;
        Skill1 = false;
        MiJi = null;
        PropPanelManager.getInstance().CheckPropState();
    }

    public void AllClearData()
    {
        ToEnd();
        HandCard = null;
        hundunnub = 0;
    }

    #endregion

    #region 宝物

    SceneBuffItem Have(string code)
    {
        List<SceneBuffItem> list = HeadPanelManager.getInstance().GetSceneBuffList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetData().BuffCode == code)
                return list[i];
        }
        return null;
    }

    /// <summary>
    /// A treasure just gained (loaded false) or loaded from a save (true): its one-time effect.
    /// </summary>
    public void AnalysisSceenBuff_Scene(SceneBuff buff, bool loaded)
    {
        // 打折不存档, 读档时也要开启
        if (buff.BuffCode == "mingzhenjianghu")
            CityEventPanel.getInstance().GoToDiscount();
        if (loaded)
            return;
        if (buff.BuffCode == "qiyiguo")
            HeadPanelManager.getInstance().ChangeMaxHP(4);
        if (buff.BuffCode == "shengmingzhufu")
            HeadPanelManager.getInstance().ChangeMaxHP(10);
        if (buff.BuffCode == "guidiyiqu")
            HeadPanelManager.getInstance().ChangeMaxHP(-8);
        if (buff.BuffCode == "guidiyinxi")
            HeadPanelManager.getInstance().ChangeMaxHP(-14);
    }

    /// <summary>
    /// Start of a fight: each held treasure's OrdinaryBuff.
    /// </summary>
    public void AnalysisSceenBuff_Battel(List<SceneBuffItem> list, Hero hero, List<Monster> monsters)
    {
        for (int i = 0; i < list.Count; i++)
        {
            string buff = list[i].GetData().OrdinaryBuff;
            if (!string.IsNullOrEmpty(buff))
                GiveBuff(buff.Split(','), hero, monsters);
        }
    }

    public void InitSceneBuffValue()
    {
        hundunnub = 0;
    }

    /// <summary>
    /// 混沌战体: 每回合开始随机获得1点灵气、强健或荆棘, counted on its icon.
    /// </summary>
    public void hundunzhanti_event()
    {
        SceneBuffItem item = Have("hundunzhanti");
        if (item != null)
        {
            hundunnub++;
            item.SetTime(hundunnub);
            string[] codes = { "Liliang", "QiangJian", "JingJi" };
            AddBuff_1(new string[] { codes[RandomManager.getInstance().RandomRange(0, 3)], "1" }, BattelManager.getInstance().GetHero(), true, true);
        }
    }

    /// <summary>
    /// 寂灭屠戮: 击杀敌人恢复5点生命.
    /// </summary>
    public void Trig_jimietulu()
    {
        if (Have("jimietulu") != null)
            BattelManager.getInstance().AddBlood_One(BattelManager.getInstance().GetHero(), 5);
    }

    /// <summary>
    /// 存气诀: 回合结束时每点剩余能量化为3点护甲 (不计强健).
    /// </summary>
    public void Trig_endround()
    {
        if (Have("cunqijue") != null)
            BattelManager.getInstance().GetHero().AddArmor(CardManager.getInstance().SpendAllEnergy() * 3, true);
    }

    /// <summary>
    /// 回春珠: 战斗胜利后恢复6点生命.
    /// </summary>
    public void Trig_endbattel()
    {
        if (Have("huichunzhu") != null)
            HeadPanelManager.getInstance().AddNowHP(6);
    }

    public bool Get_rushan()
    {
        return Have("rushan") != null;
    }

    public bool Get_fogusheli()
    {
        return Have("fogusheli") != null;
    }

    public bool Get_shixuezhanti()
    {
        return Have("shixuezhanti") != null;
    }

    public bool Get_ruishouxuemai()
    {
        return Have("ruishouxuemai") != null;
    }

    public bool Is_xiuluozhitong()
    {
        return Have("xiuluozhitong") != null;
    }

    public bool Is_zijimotong()
    {
        return Have("zijimotong") != null;
    }

    #endregion
}
