/*
 * Shows what one opened YuanShi contains and lets the player take it or refuse it. ShowPanel looks
 * up the Goods code in GlobalDic according to GoodsType, caches the resolved card, treasure or
 * prop, fills the labels and plays the scale tween forward. YesBtn delivers the cached object to
 * the hand, the buff bar or the prop bar, and NoBtn discards it. Both close with the reverse tween
 * and fire the callback given to ShowPanel.
 */
using UnityEngine;

public class GetPropPanel : MonoBehaviour
{
    public delegate void GetPropPanelEvent();
    public  GetPropPanelEvent tickEvent;

    //tick出事件  
    public void Trig()
    {
        // NoBtn always fires the callback. YesBtn fires it only when something was resolved.
        if (tickEvent != null)
        {
            tickEvent();
        }
    }





    static GetPropPanel instance;

    void Awake()
    {
        instance = this;        
    }

    public static GetPropPanel getInstance()
    {
        return instance;
    }

    public UISprite image;//图片1
    public UISprite buff_kuang;//图片2
    public UISprite prop_kuang;//图片3

    public TweenScale scale;
    public UILabel introduce;//描述
    public UILabel yeslabel;       //是按钮
    public UILabel name;   //物品名称
    public GameObject energy_go;   //能量父物体
    public UILabel energy_label; //能量label

    PropItemData information_PropItemData;//道具的临时缓存

    SceneBuff information_SceneBuff;//宝物的缓存

    BattelCard information_BattelCard;//卡牌缓存

    //是
    public void YesBtn()
    {
        // ShowPanel sets at most one cache, so at most one branch runs. If the lookup failed, all
        // three caches are null and this button neither closes the panel nor fires the callback,
        // which leaves NoBtn as the way out.
        if (information_PropItemData != null)
        {
            //将道具放入道具栏
            PropPanelManager.getInstance().AddPropItem_ShiKongShi(information_PropItemData);

            Debug.Log("获取物品" + information_PropItemData.Name);
            HidePanel();
            Trig();
        }
        if (information_SceneBuff != null)
        {
            HeadPanelManager.getInstance().AddSceneBuff(information_SceneBuff);
            Debug.Log("获取buff" + information_SceneBuff.BuffName);
            HidePanel();
            Trig();
        }
        if (information_BattelCard != null)
        {
            CardManager.getInstance().AddShouPai(information_BattelCard.CardID, 1, information_BattelCard.NowLimit);
            Debug.Log("时空石，开出卡牌：" + information_BattelCard.CardName);
            HidePanel();
            Trig();
        }
    }

    public void NoBtn()
    {
        // Unlike YesBtn, this fires the callback before the close tween starts.
        Trig();
        Debug.Log("放弃物品");
        HidePanel();
    }

    #region 展示道具面板以及是否要购买道具


    public void ShowPanel(YuanShi yuanshi, GetPropPanelEvent tickEvent = null)
    {
        //初始化
        this.tickEvent = tickEvent;
        information_PropItemData = null;
        information_SceneBuff = null;
        information_BattelCard = null;
        energy_go.SetActive(false);

        if (yuanshi.GoodsType == "卡牌")
        {
            try
            {
                BattelCard b = GlobalDic.getInstance().GetBattelCardByCode(yuanshi.Goods);
                if (b != null)
                {
                    information_BattelCard = b;
                    image.atlas = HeadPanelManager.getInstance().PropBuff;
                    image.spriteName = b.ImageStr;
                    // A '*' marks where OrdinaryValue goes. For example, "Deal * damage" with
                    // value 6 reads "Deal 6 damage". Text after a second '*' is not shown.
                    int index = b.Introduce.IndexOf("*");
                    if (index > -1)
                    {
                        string[] gettext = b.Introduce.Split('*');
                        introduce.text = gettext[0] + b.OrdinaryValue + gettext[1];
                    }
                    else
                    {
                        introduce.text = b.Introduce;
                    }
                    energy_go.SetActive(true);
                    // An energy of 250 is displayed as X instead of the number.
                    if (b.Energy != 250)
                    {
                        energy_label.text = b.Energy.ToString();
                    }
                    else
                        energy_label.text = "X";

                    name.text = b.CardName;

                    HeadPanelManager.getInstance().ChangeColor(b.Pinzhi, name, buff_kuang);
                }
            }
            catch (System.Exception)
            {
                // Failures are only logged. If the exception came after the cache was assigned,
                // YesBtn can still deliver that card.
                Debug.Log("购买源石开出卡牌，添加失败，编号为：" + yuanshi.Goods);
            }
        }

        if (yuanshi.GoodsType == "宝物")
        {
            try
            {
                SceneBuff s = GlobalDic.getInstance().GetSceneBuffDicByCode(yuanshi.Goods);
                if (s != null)
                {
                    information_SceneBuff = s;
                    image.atlas = HeadPanelManager.getInstance().PropBuff;
                    image.spriteName = s.ImageStr;
                    introduce.text = s.Introduce;
                    name.text = s.BuffName;

                    HeadPanelManager.getInstance().ChangeColor(s.BuffGrade, name, buff_kuang);
                }
            }
            catch (System.Exception)
            {
                Debug.Log("购买源石开出宝物，添加失败，编号为：" + yuanshi.Goods);
            }

        }

        if (yuanshi.GoodsType == "道具")
        {
            try
            {
                PropItemData p = GlobalDic.getInstance().PropItemDataDicByCode(yuanshi.Goods);
                if (p != null)
                {
                    information_PropItemData = p;
                    image.atlas = HeadPanelManager.getInstance().PropDaoju;
                    image.spriteName = p.ImageStr;
                    introduce.text = p.Introduce;
                    name.text = p.Name;

                    HeadPanelManager.getInstance().ChangeColor(p.Quality, name, buff_kuang);
                }
            }
            catch (System.Exception)
            {
                Debug.Log("购买源石开出道具，添加失败，编号为：" + yuanshi.Goods);
            }
        }

        // Names containing an underscore get 90 by 90, and all others get 100 by 100. When no
        // branch matched, the sprite name left from the previous call decides the size.
        if (image.spriteName.Contains("_"))
        {
            image.width = 90;
            image.height = 90;
        }
        else
        {
            image.width = 100;
            image.height = 100;
        }
        scale.PlayForward();
    }


    #endregion

    #region 隐藏道具界面

    public void HidePanel()
    {
        scale.PlayReverse();
    }

    #endregion
}
