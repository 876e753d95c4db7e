/*
 * Holds the city's generated shop state: a YuanShi list for one shop, a ShopCardALLItem of eight
 * card slots for the other, a discount flag and an in-city flag. InitCityEventPanel rolls both
 * lists fresh, while InitSaveCityEventPanel adopts them from a save. Each YuanShi gets its
 * contents from a two-stage roll: first a tier chosen with an odds row built in Awake, then a kind
 * and a code drawn from RandomManager for that tier. The shop buttons hand the stored objects
 * themselves to their panels, so changes made there persist here.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityEventPanel:MonoBehaviour
{
    static CityEventPanel instance;

    public static CityEventPanel getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;

        //天源阁概率=======================================================================================
        YuanShiRandom y1 = new YuanShiRandom();
        y1.putong = 60;
        y1.youxiu = 40;
        y1.shishi = 0;
        y1.chuanshuo = 0;

        YuanShiRandom y2 = new YuanShiRandom();
        y2.putong = 20;
        y2.youxiu = 50;
        y2.shishi = 30;
        y2.chuanshuo = 0;

        YuanShiRandom y3 = new YuanShiRandom();
        y3.putong = 0;
        y3.youxiu = 0;
        y3.shishi = 70;
        y3.chuanshuo = 30;

        YuanShiRandom y4 = new YuanShiRandom();
        y4.putong = 0;
        y4.youxiu = 0;
        y4.shishi = 0;
        y4.chuanshuo = 100;

        YuanShiRandomList.Add(y1);
        YuanShiRandomList.Add(y2);
        YuanShiRandomList.Add(y3);
        YuanShiRandomList.Add(y4);
    }

    List<YuanShi> yuanshilist;        //天源阁列表
    ShopCardALLItem ShopCardALLItem;   //神武馆列表
    List<YuanShiRandom> YuanShiRandomList = new List<YuanShiRandom>();//源石概率
    /// <summary>
    /// This is the percent chance, against the 1 to 100 style roll in InitWuGuan, that a slot's
    /// card passes through AddNowLevel and costs 20 more.
    /// </summary>
    int shengji = 30;//神武馆开界概率


    #region 获得列表操作


    public ShopCardALLItem GetShopCardALLItem()
    {
        // Returns Clone's result instead of the stored object. The shop buttons below pass the
        // stored objects directly.
        return ShopCardALLItem.Clone();
    }

    public List<YuanShi> GetYuanShiList()
    {
        List<YuanShi> copies = new List<YuanShi>();
        for (int i = 0; i < yuanshilist.Count; i++)
        {
            copies.Add(yuanshilist[i].Clone());
        }
        return copies;
    }

    #endregion

    #region 打折相关操作

    public void InitDiscount()
    {
        Discount = false;
    }

    public bool IsDiscount()
    {
        return Discount;
    }

    public void GoToDiscount()
    {
        Discount = true;
    }

    #endregion
    //是否开始打折
    bool Discount = false;

    #region 初始化天源阁物品列表

    public void InitTianYuanGuan()
    {
        // Any old list is dropped and a new one is built, so a reroll keeps none of the previous
        // entries.
        if (yuanshilist != null)
        {
            for (int i = 0; i < yuanshilist.Count; i++)
            {
                yuanshilist[i] = null;
            }
            yuanshilist = null;
            yuanshilist = new List<YuanShi>();
        }
        else
        {
            yuanshilist = new List<YuanShi>();
        }

        // putong and wucai counts are random, while zhenguan and bumie are fixed at 2 and 1. Each
        // entry is fetched by name from GlobalDic, then filled by GetYuanShiRandom using the
        // matching odds row.
        int putong = RandomManager.getInstance().RandomRange(4, 6);
        int wucai = RandomManager.getInstance().RandomRange(3, 5);
        int zhenguan = 2;
        int bumie = 1;

        for (int i = 0; i < putong; i++)
        {
            YuanShi yuanshi = GlobalDic.getInstance().YuanShiDicByName("普通时空石");
            GetYuanShiRandom(yuanshi, "putong");
            yuanshilist.Add(yuanshi);

            System.Threading.Thread.Sleep(1);
        }

        for (int i = 0; i < wucai; i++)
        {
            YuanShi yuanshi = GlobalDic.getInstance().YuanShiDicByName("五彩时空石");
            GetYuanShiRandom(yuanshi, "wucai");
            yuanshilist.Add(yuanshi);

            System.Threading.Thread.Sleep(1);
        }
        for (int i = 0; i < zhenguan; i++)
        {
            YuanShi yuanshi = GlobalDic.getInstance().YuanShiDicByName("镇馆时空石");
            GetYuanShiRandom(yuanshi, "zhenguan");
            yuanshilist.Add(yuanshi);

            System.Threading.Thread.Sleep(1);
        }
        for (int i = 0; i < bumie; i++)
        {
            YuanShi yuanshi = GlobalDic.getInstance().YuanShiDicByName("不灭时空石");
            GetYuanShiRandom(yuanshi, "bumie");
            yuanshilist.Add(yuanshi);

            System.Threading.Thread.Sleep(1);
        }

        //判断有无buff，增加价格
        if (ChooseHeroPanel.GetInstance().IsActive(1))
        {
            // The price rise applies after every entry exists. For example, Money 80 becomes
            // GetInt(100f), which is 100.
            for (int i = 0; i < yuanshilist.Count; i++)
            {
                yuanshilist[i].Money = ToolClass.getInstance().GetInt(yuanshilist[i].Money * 1.25f);
            }
        }
    }

    #endregion

    #region 初始化神武馆


    public void InitWuGuan()
    {
        // When ChooseHeroPanel reports index 3 active, the chance drops to 0. Nothing in this
        // class sets 30 again, so every later roll skips the AddNowLevel branch.
        if (ChooseHeroPanel.GetInstance().IsActive(3))
        {
            shengji = 0;
        }
        if (ShopCardALLItem != null)
        {
            for (int i = 0; i < ShopCardALLItem.ShopCardItemList.Count; i++)
            {
                ShopCardALLItem.ShopCardItemList[i] = null;
            }
            ShopCardALLItem = null;
            ShopCardALLItem = new ShopCardALLItem();
        }
        else
        {
            ShopCardALLItem = new ShopCardALLItem();
        }

        for (int i = 0; i < 8; i++)
        {
            ShopCardItem s = new ShopCardItem();
            // With shengji 30, a roll of 25 takes the AddNowLevel branch and a roll of 31 does
            // not.
            int rand = RandomManager.getInstance().RandomRange(1, 101);
            if (rand <= shengji)
            {
                s.card = GlobalDic.getInstance().GetBattelCardByCode(RandomManager.getInstance().GetBattelCard(0, 2)).AddNowLevel();
                s.card.CardMoney += 20;
            }
            else
            {
                s.card = GlobalDic.getInstance().GetBattelCardByCode(RandomManager.getInstance().GetBattelCard(0, 2));
            }
            s.issold = false;
            //判断有无buff，增加价格
            if (ChooseHeroPanel.GetInstance().IsActive(1))
            {
                // The multiplier applies to the card's own price, so 40 becomes 50.
                s.mony = ToolClass.getInstance().GetInt(s.card.CardMoney * 1.25f);
            }
            else
            {
                s.mony = s.card.CardMoney;
            }
            ShopCardALLItem.ShopCardItemList.Add(s);

            // Both fees start at 0 for a fresh shop, and CardShop turns that into 60 on the first
            // raise.
            ShopCardALLItem.Shengji = 0;
            ShopCardALLItem.Yiwang = 0;

            System.Threading.Thread.Sleep(1);
        }
    }

    #endregion

    #region 城市界面关闭和开启
    bool iscity = true;
    public bool IsInCity()
    {
        return iscity;
    }

    public GameObject citypanel;  //城市界面
    //展示城市界面
    public void ShowCityEventPanel()
    {
        iscity = true;
        citypanel.SetActive(true);
    }
    //展示主界面
    public void ToMain()
    {
        // Only clears the flag and leaves the city panel object as it is.
        iscity = false;

    }

    //点击离开城市
    public void HideCityEventPanel(GameObject button)
    {
        // The flag is cleared before SaveData runs, so IsInCity already returns false during the
        // save.
        iscity = false;
        MoveManager.getInstance().ToMove();
        citypanel.SetActive(false);
        SaveManager.getInstance().SaveData(false);//保存存档
    }

    //点击天源阁
    public void tianyuangeBtn(GameObject button)
    {
        YuanShiPanelManager.getInstance().ShowYuanShiPanel(yuanshilist,"欢迎来到天源阁");
    }
    //点击神武馆
    public void shenwuguanBtn(GameObject button)
    {
        // Passes the stored item, not a clone, so sold flags and fees written by CardShop stay on
        // this field.
        CardShop.getInstance().InitShow(ShopCardALLItem);
    }
    //点击伶珑阁
    public void linglonggeBtn(GameObject button)
    {
        BuffProShop.getInstance().ShowBuffProShop();
    }

    #endregion
    #region 初始化界面

    //初始化城市界面
    public void InitCityEventPanel()
    {
        InitWuGuan();
        InitTianYuanGuan();
        //霸体值物品
        BuffProShop.getInstance().InitInformation();
    }

    public void InitSaveCityEventPanel(SaveType save)
    {
        ToMain();
        // Adopts the saved lists as they are without rerolling. ToMain has already marked the game
        // as outside the city.
        yuanshilist = save.YuanShiLis;
        ShopCardALLItem = save.ShopCardALLItem;
        BuffProShop.getInstance().SaveInitInformation(save);
    }

    #endregion

    #region 天元阁源石开出


    #region 源石生成概率

    //天元阁源石开出概率
    void InitProp(YuanShiRandom odds, YuanShi item)
    {
        // Exactly one tier is chosen, because the four ranges are disjoint and cover every roll.
        // With the wucai row (20, 50, 30), a roll of 15 gives tier 1, 60 gives tier 2 and 85 gives
        // tier 3. With the zhenguan row (0, 0, 70), a roll of 80 gives tier 4.
        int rand = RandomManager.getInstance().RandomRange(1, 101);
        if (rand <= odds.putong)
            InitProp_1(item, 1);
        if (rand <= (odds.putong + odds.youxiu) && rand > odds.putong)
            InitProp_1(item, 2);
        if (rand <= (odds.putong + odds.youxiu + odds.shishi) && rand > (odds.putong + odds.youxiu))
            InitProp_1(item, 3);
        if (rand > (odds.putong + odds.youxiu + odds.shishi))
            InitProp_1(item, 4);

    }

    void InitProp_1(YuanShi item, int type)
    {
        // One roll picks the kind: up to 15 gives 宝物, above 25 gives 卡牌, and 16 to 25 gives 道具.
        // The tier picks which pool RandomManager draws the code from.
        int rand = RandomManager.getInstance().RandomRange(1, 41);
        if (rand <= 15)
        {
            item.GoodsType = "宝物";
            item.Goods = RandomManager.getInstance().GetScenebuff(type, 1);
        }
        else if (rand > 25)
        {
            item.GoodsType = "卡牌";
            item.Goods = RandomManager.getInstance().GetBattelCard(type, 1);
        }
        else
        {
            item.GoodsType = "道具";
            item.Goods = RandomManager.getInstance().GetProp(type, 1);
        }

    }


    #endregion


    public void GetYuanShiRandom(YuanShi item, string type)
    {
        // An unrecognised type string matches no branch and leaves item unfilled. MainEventPanel
        // passes a YuanShi's Quality here, so that field must be one of these four names.
        if (type == "putong")
        {
            InitProp(YuanShiRandomList[0], item);
        }
        if (type == "wucai")
        {
            InitProp(YuanShiRandomList[1], item);
        }
        if (type == "zhenguan")
        {
            InitProp(YuanShiRandomList[2], item);
        }
        if (type == "bumie")
        {
            InitProp(YuanShiRandomList[3], item);
        }
    }


    #endregion
}

public class YuanShiRandom
{
    public int putong { get; set; }
    public int youxiu { get; set; }
    public int shishi { get; set; }
    public int chuanshuo { get; set; }
}
