/*
 * Runs two map dialogs from JSON tables loaded in Awake. The JiYuan dialog draws one entry from
 * the combined small and big lists. A small entry offers two choices, and the second one either
 * starts a battle or, once its cost checks pass, grants a YuanShi, treasure, card or prop. A big
 * entry lays out reward items in a grid. The ZiChuang dialog is a step wizard: odd steps list
 * kinds, even steps list values for the chosen kind, and the choices build up on one working
 * BattelCard and an energy total. MakeCard turns that state into a finished card, and FinishBtn
 * hands it to a callback or to CardManager.
 */
using System.Collections.Generic;
using UnityEngine;

#region 事件Data

#region 机缘事件
//小按钮机缘
public class JiYuanItem_Small
{
    public YuanShi yuanshi { get; set; }       //资源
    public string image { get; set; }       //图片
    public string modelname { get; set; }   //模型
    public string activetalk { get; set; }  //触发说话
    public string returntalk1 { get; set; } //选择第一个显示说话
    public string returntalk2_1 { get; set; }//选择第二个显示说话1
    public string returntalk2_2 { get; set; }//选择第二个显示说话2
    public string btn1 { get; set; }        //选择1 非强制为退出
    public string btn2 { get; set; }        //选择2非强制为确定
    public SceneBuff buff { get; set; }     //宝物
    public BattelCard card { get; set; }    //卡牌
    public PropItemData PropItem { get; set; }   //道具
    public int type { get; set; }           //道具类型
    public int needmoney { get; set; }       //能否打折
    public int returntype { get; set; }         //断线是否需要重跑
    public string monstercode { get; set; }     //战斗怪物Code

    public JiYuanItem_Small Clone()
    {
        return (JiYuanItem_Small)this.MemberwiseClone();//返回浅拷贝后的对象
    }
}


//大按钮机缘
public class JiYuanItem_Big
{
    public JiYuanProp propitem { get; set; }     //物品
    public string image { get; set; }           //图片
    public string modelname { get; set; }         //模型
    public string talk { get; set; }              //对话
    public string overtalk { get; set; }          //结束对话

    public JiYuanItem_Big Clone()
    {
        return (JiYuanItem_Big)this.MemberwiseClone();//返回浅拷贝后的对象
    }
}

public class JiYuanProp
{
    public List<SceneBuff> buff { get; set; }     //宝物
    public List<BattelCard> card { get; set; }     //卡牌
    public List<PropItemData> PropItem { get; set; }//道具
    public bool isneedmoney { get; set; }//物品是否需要打折
}

#endregion

#endregion

//机缘事件表：小机缘与大机缘
public class JiYuanData
{
    public List<JiYuanItem_Small> small { get; set; }
    public List<JiYuanItem_Big> big { get; set; }
}

//自创功法表：奇数步的种类与偶数步的数值，以步数为键
public class ZiChuangData
{
    /// <summary>
    /// Keys are step numbers as strings: "1", "3" and "5" for kinds, "2", "4" and "6" for values.
    /// InitStep looks them up this way.
    /// </summary>
    public Dictionary<string, List<ItemNameCode>> kinds { get; set; }
    public Dictionary<string, List<ItemValue>> values { get; set; }
}

/// <summary>
/// 地图上的机缘事件，以及自创功法的向导。
/// </summary>
public class MainEventPanel : MonoBehaviour
{
    public delegate void ZiChuangBack(BattelCard card);

    static MainEventPanel instance;

    void Awake()
    {
        instance = this;
        // Both tables are parsed once with LitJson, so a missing resource or malformed JSON fails
        // here in Awake.
        jiyuandata = LitJson.JsonMapper.ToObject<JiYuanData>(((TextAsset)Resources.Load("Data/JiYuan", typeof(TextAsset))).text);
        zichuangdata = LitJson.JsonMapper.ToObject<ZiChuangData>(((TextAsset)Resources.Load("Data/ZiChuang", typeof(TextAsset))).text);
        jiangshangitem = (GameObject)Resources.Load("Prefabs/UI/JiYuan_JiangShangItem", typeof(GameObject));
        mijiitem = (GameObject)Resources.Load("Prefabs/UI/MiJiItem", typeof(GameObject));
        mijivalueitem = (GameObject)Resources.Load("Prefabs/UI/MiJiValueItem", typeof(GameObject));
    }

    public static MainEventPanel getInstance()
    {
        return instance;
    }

    JiYuanData jiyuandata;
    ZiChuangData zichuangdata;
    GameObject jiangshangitem;
    GameObject mijiitem;
    GameObject mijivalueitem;

    #region 机缘

    public GameObject JiYuanPanel1;   //机缘面板
    public UISprite jiyuanimage;      //人物图片
    public UILabel jiyuanname;        //人物名字
    public UILabel jiyuantalk;        //对话
    public UILabel btn1label;         //选择1文字
    public UILabel btn2label;         //选择2文字
    public UIGrid jiyuangrid;         //大机缘的物品

    /// <summary>
    /// nowsmall refers to an entry inside jiyuandata, not a copy, which is why btn2Active clones
    /// its YuanShi before rolling contents.
    /// </summary>
    JiYuanItem_Small nowsmall;
    JiYuanItem_Big nowbig;

    //触发机缘：随机一个小机缘或大机缘
    public void ShowJiYuan(Item item)
    {
        // A single roll covers both lists. n below the small count picks small[n], otherwise big[n
        // minus that count]. With 5 small entries, n = 6 picks big[1].
        int n = RandomManager.getInstance().RandomRange(0, jiyuandata.small.Count + jiyuandata.big.Count);
        JiYuanPanel1.SetActive(true);
        if (n < jiyuandata.small.Count)
        {
            nowsmall = jiyuandata.small[n];
            jiyuanimage.spriteName = nowsmall.image;
            jiyuanname.text = nowsmall.modelname;
            jiyuantalk.text = nowsmall.activetalk;
            btn1label.text = nowsmall.btn1;
            btn2label.text = nowsmall.btn2;
            // The two choice buttons appear only for small entries. A big entry is closed with the
            // hide button.
            ShowBtn(true);
        }
        else
        {
            nowbig = jiyuandata.big[n - jiyuandata.small.Count];
            jiyuanimage.spriteName = nowbig.image;
            jiyuanname.text = nowbig.modelname;
            jiyuantalk.text = nowbig.talk;
            ShowBtn(false);
            JiYuanProp p = nowbig.propitem;
            // index numbers the grid items 1, 2, 3 and so on across all three lists: treasures
            // first, then cards, then props.
            int index = 0;
            for (int i = 0; i < p.buff.Count; i++)
            {
                SceneBuff b = GlobalDic.getInstance().GetSceneBuffDicByCode(p.buff[i].BuffNumber);
                // With isneedmoney set, each item carries its catalog price; otherwise its price
                // is 0.
                AddJiangShang(null, b, null, p.isneedmoney ? b.Money : 0, ++index);
            }
            for (int i = 0; i < p.card.Count; i++)
            {
                BattelCard c = GlobalDic.getInstance().GetBattelCardByCode(p.card[i].CardID);
                c.NowLimit = NowLimit(p.card[i]);
                AddJiangShang(c, null, null, p.isneedmoney ? c.CardMoney : 0, ++index);
            }
            for (int i = 0; i < p.PropItem.Count; i++)
            {
                PropItemData d = GlobalDic.getInstance().PropItemDataDicByCode(p.PropItem[i].PropID);
                AddJiangShang(null, null, d, p.isneedmoney ? d.PropMoney : 0, ++index);
            }
            jiyuangrid.repositionNow = true;
        }
    }

    void AddJiangShang(BattelCard card, SceneBuff buff, PropItemData prop, int money, int index)
    {
        GameObject go = Instantiate(jiangshangitem);
        go.transform.parent = jiyuangrid.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.GetComponent<JiYuan_JiangShangItem>().Init(card, buff, prop, money, index);
    }

    //进阶3：机缘中不会出现升级过的卡片
    int NowLimit(BattelCard card)
    {
        // When ChooseHeroPanel reports index 3 active, every card granted through this method gets
        // limit 0. Otherwise the card's own NowLimit is kept.
        if (ChooseHeroPanel.GetInstance().IsActive(3))
            return 0;
        return card.NowLimit;
    }

    void ShowBtn(bool show)
    {
        MainEventBtnManager.getInstance().MainEvent_JiYuan_Btn1_Hide.SetActive(show);
        MainEventBtnManager.getInstance().MainEvent_JiYuan_Btn2_Hide.SetActive(show);
    }

    void ClearGrid(UIGrid grid)
    {
        // Walks the children from last to first. Unity's Destroy takes effect at the end of the
        // frame, so the old rows remain children until then.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }

    //关闭机缘，英雄可以继续移动
    public void JiYuanPanel1_Hide(GameObject button)
    {
        JiYuanPanel1.SetActive(false);
        ClearGrid(jiyuangrid);
        MoveManager.getInstance().ToMove();
    }

    //选择1：离开
    public void btn1Active(GameObject button)
    {
        ShowBtn(false);
        jiyuantalk.text = nowsmall.returntalk1;
    }

    /// <summary>
    /// 选择2：有怪物则开战；否则付出代价（type 1 损失两成生命，需生命过半；type 2 五成机会；needmoney 金币），成功则得到奖励。
    /// </summary>
    public void btn2Active(GameObject button)
    {
        ShowBtn(false);
        JiYuanItem_Small e = nowsmall;
        // A monster code skips everything else: the panel closes and the battle scene loads, with
        // no cost checked and no reward given. monstercode must parse as an int.
        if (!string.IsNullOrEmpty(e.monstercode))
        {
            JiYuanPanel1.SetActive(false);
            ItemInformation infor = new ItemInformation();
            infor.ItemType = ItemType.Monster;
            infor.BattelModelID = int.Parse(e.monstercode);
            StartCoroutine(SceenChangeManager.getInstance().ChangeScene_ToBattle(infor));
            return;
        }
        // The checks chain through ok, so each one runs only if the earlier ones passed. For type
        // 2 with needmoney 30, a failed coin flip means IsCanBuy is never called.
        bool ok = true;
        if (e.type == 1)
            ok = HeadPanelManager.getInstance().IsHaveHalfHP(50);
        if (ok && e.type == 2)
            ok = RandomManager.getInstance().PercentIsTrue(50);
        if (ok && e.needmoney > 0)
            ok = HeadPanelManager.getInstance().IsCanBuy(e.needmoney);
        if (ok)
        {
            // The type 1 HP cost is applied only after every check has passed.
            if (e.type == 1)
                HeadPanelManager.getInstance().JiYuanEvent();
            if (e.yuanshi != null)
            {
                // Cloning keeps the table entry unchanged when its contents are rolled. Its
                // Quality must be a name that GetYuanShiRandom recognises.
                YuanShi stone = e.yuanshi.Clone();
                CityEventPanel.getInstance().GetYuanShiRandom(stone, stone.Quality);
                GetPropPanel.getInstance().ShowPanel(stone);
            }
            // The rewards are not exclusive, so an entry that has several of YuanShi, treasure,
            // card and prop grants each of them.
            if (e.buff != null)
                HeadPanelManager.getInstance().AddSceneBuff(GlobalDic.getInstance().GetSceneBuffDicByCode(e.buff.BuffNumber));
            if (e.card != null)
                CardManager.getInstance().AddShouPai(e.card.CardID, 1, NowLimit(e.card));
            if (e.PropItem != null)
                PropPanelManager.getInstance().AddPropItem(GlobalDic.getInstance().PropItemDataDicByCode(e.PropItem.PropID));
            jiyuantalk.text = e.returntalk2_1;
        }
        else
        {
            jiyuantalk.text = e.returntalk2_2;
        }
    }

    //大机缘取走一件物品后结束
    public void FinishBack_Big()
    {
        jiyuantalk.text = nowbig.overtalk;
        ClearGrid(jiyuangrid);
    }

    #endregion

    #region 自创功法

    public GameObject gongfapanel;    //自创面板
    public UILabel steplabel;         //当前步骤
    public UILabel zichuangname;      //功法名字
    public UILabel energylabel;       //耗能
    public UIGrid gongfagrid;         //选项
    public ShowCardItem cardshow;     //完成的卡牌
    public GameObject xiaotishi;      //规则提示
    public UILabel xiaotishilabel;

    /// <summary>
    /// Indexed by step from 1 to 10. Steps 8 and 9 have empty titles, and InitStep builds no rows
    /// for them.
    /// </summary>
    string[] steptitle = { "", "第一步：选择秘笈", "第二步：选择秘笈数值", "第三步：选择主体", "第四步：选择主体数值",
        "第五步：选择附加效果", "第六步：选择附加数值", "第七步：选择特殊效果，或直接完成", "", "", "功法已成，命名后点击完成" };

    ZiChuangBack zichuangback;
    string quality;
    string school;
    string cardname;
    int index;
    int step;
    float ItemReduce;
    float energy;
    bool special;
    /// <summary>
    /// ResetBtn resets this card, the Set methods fill it in, and MakeCard clones it so it stays
    /// editable.
    /// </summary>
    BattelCard card;      //各步选择记在这张牌上

    /// <summary>
    /// 打开向导：index 为功法位（卡牌编号 1000+index），quality 为品阶，品阶越高耗能越低。
    /// index 为0（启灵丹）时取牌组中从1001起第一个空着的编号。
    /// </summary>
    public void gongfapanelShow(string quality, string school, int index, ZiChuangBack callback)
    {
        // Index 0 searches for the first free id. If 1001 and 1002 are in the deck and 1003 is
        // not, index becomes 3.
        if (index == 0)
        {
            index = 1;
            while (CardManager.getInstance().GetAllCard().Exists(x => x.CardID == 1000 + index))
                index++;
        }
        this.quality = quality;
        this.school = school;
        this.index = index;
        zichuangback = callback;
        cardname = string.Empty;
        zichuangname.text = school + "▪";
        // Any quality other than the three named ones keeps a reduction of 0.
        ItemReduce = 0;
        if (quality == "youxiu")
            ItemReduce = 0.1f;
        if (quality == "shishi")
            ItemReduce = 0.2f;
        if (quality == "chuanshuo")
            ItemReduce = 0.3f;
        MoveManager.getInstance().PanelHinderMove_Show();
        gongfapanel.SetActive(true);
        ResetBtn(null);
    }

    public void gongfapanelHide(GameObject button)
    {
        gongfapanel.SetActive(false);
        xiaotishi.SetActive(false);
        ClearGrid(gongfagrid);
        MoveManager.getInstance().PanelHinderMove_Hide();
    }

    //从第一步重新开始
    public void ResetBtn(GameObject button)
    {
        card = new BattelCard();
        card.QuanFa = new QuanFa();
        energy = 0;
        special = false;
        // energy and special are reset first, so AddEnergy(0, false) only refreshes the label.
        AddEnergy(0, false);
        InitStep(1, string.Empty);
    }

    /// <summary>
    /// 奇数步列出种类（MiJiItem），偶数步列出所选种类的数值（MiJiValueItem），第七步为特殊效果，第十步展示完成的卡牌。
    /// </summary>
    public void InitStep(int step, string name)
    {
        this.step = step;
        // step must be between 0 and 10, the bounds of steptitle.
        steplabel.text = steptitle[step];
        ClearGrid(gongfagrid);
        cardshow.gameObject.SetActive(step == 10);
        if (step == 1 || step == 3 || step == 5)
        {
            // The dictionary must have a key for this step, or the lookup throws.
            List<ItemNameCode> kinds = zichuangdata.kinds[step.ToString()];
            for (int i = 0; i < kinds.Count; i++)
            {
                AddRow(mijiitem).GetComponent<MiJiItem>().InitLabel(i + 1, kinds[i].Name, kinds[i].Code, step);
            }
        }
        if (step == 2 || step == 4 || step == 6)
        {
            // name must match a Name in this step's values, or Find returns null. Each value entry
            // needs at least three numbers.
            ItemValue v = zichuangdata.values[step.ToString()].Find(x => x.Name == name);
            for (int i = 0; i < v.value.Count; i++)
            {
                AddRow(mijivalueitem).GetComponent<MiJiValueItem>().Iinit(i + 1, v.Code, v.value[i][0], v.value[i][1], v.value[i][2], ItemReduce, step);
            }
        }
        if (step == 7)
        {
            // Step 7 offers one special row and no kind list.
            AddRow(mijivalueitem).GetComponent<MiJiValueItem>().InitSpecial(1, ItemReduce);
        }
        if (step == 10)
        {
            // Step 10 previews the card exactly as MakeCard would build it at this moment.
            cardshow.Init(MakeCard());
        }
        gongfagrid.repositionNow = true;
    }

    GameObject AddRow(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        go.transform.parent = gongfagrid.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        return go;
    }

    /// <summary>
    /// Energies are summed, negative ones included. special stays true once any caller passes true,
    /// until ResetBtn runs.
    /// </summary>
    public void AddEnergy(float energy, bool special)
    {
        this.energy += energy;
        if (special)
            this.special = true;
        energylabel.text = "耗能：" + this.energy;
    }

    //秘笈
    public void SetCardQuFaType(string type, int ordinary, int upgrade)
    {
        card.QuanFa.QuanFaType = type;
        card.QuanFa.QuanFaOrdinaryValue = ordinary;
        card.QuanFa.QuanFaUpgradeValue = upgrade;
    }

    //主体
    public void SetZhuTi_1(string type, int ordinary, int upgrade)
    {
        card.QuanFa.Zhuti = type;
        card.OrdinaryValue = ordinary;
        card.UpgradeValue = upgrade;
    }

    //附加效果
    public void SetZhuTi_2(string type, int ordinary, int upgrade)
    {
        // Both buffs are stored as "type,value" strings. For example, type X with values 3 and 5
        // gives "X,3" and "X,5".
        card.OrdinaryBuff = type + "," + ordinary;
        card.UpgradeBuff = type + "," + upgrade;
    }

    BattelCard MakeCard()
    {
        BattelCard c = card.Clone();
        c.CardID = 1000 + index;
        c.CardCode = "zichuang" + index;
        c.CardName = school + "▪" + cardname;
        c.Pinzhi = quality;
        c.ImageStr = "zichuang";
        // 失去生命的耗能为负，合计不低于0
        c.Energy = System.Math.Max(0, ToolClass.getInstance().GetInt(energy));
        // Upgrade energy is 1 only when a special effect was chosen and the card costs more than
        // 0.
        c.UpgradeEnergy = special && c.Energy > 0 ? 1 : 0;
        // A Zhuti containing "Shang" makes the card need a target. Zhuti must have been set by
        // SetZhuTi_1 first, or Contains throws.
        c.CardTarget = c.QuanFa.Zhuti.Contains("Shang") ? CardTarget.Need : CardTarget.Not;
        GetQuanFa.Change(c, c.QuanFa);
        // A null Keyword becomes an empty string, so code that splits keywords, such as
        // CardShop.ShowTiShi, always gets a string.
        if (c.Keyword == null)
            c.Keyword = string.Empty;
        return c;
    }

    //给功法命名
    public void MainEvent_ZiChuang_Name(GameObject button)
    {
        UIPopupChangeNamePanel panel = PopPanelManager.GetInstance().showPopupWindow<UIPopupChangeNamePanel>();
        panel.InitPanel(4, delegate (string str)
        {
            cardname = str;
            zichuangname.text = school + "▪" + cardname;
            if (step == 10)
                cardshow.Init(MakeCard());
        });
    }

    //完成：交给回调，没有回调则加入牌组
    public void FinishBtn(GameObject button)
    {
        // Step 7 is the first step accepted, so the special effect can be skipped.
        if (step < 7)
        {
            StartCoroutine(PanelManager.getInstance().ShowWarning("请先选好秘笈、主体与附加效果", 0, 0, 0.8f));
            return;
        }
        if (cardname == string.Empty)
        {
            StartCoroutine(PanelManager.getInstance().ShowWarning("请先为功法命名", 0, 0, 0.8f));
            return;
        }
        BattelCard c = MakeCard();
        if (zichuangback != null)
            zichuangback(c);
        else
            CardManager.getInstance().AddZiChuang(c);
        // The panel closes only after the card has been delivered, and closing also lets the hero
        // move again.
        gongfapanelHide(null);
    }

    public void Show_XiaoTiShi(GameObject button)
    {
        xiaotishilabel.text = "依次选定秘笈、主体与附加效果，每项数值后的绿字为耗能，合计四舍五入即为卡牌耗能。功法品阶越高，各项耗能越低。";
        xiaotishi.SetActive(true);
    }

    public void Hide_XiaoTiShi(GameObject button)
    {
        xiaotishi.SetActive(false);
    }

    #endregion
}
