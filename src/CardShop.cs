/*
 * Runs the card shop panel over one ShopCardALLItem handed in by InitShow. Each ShopCard slot
 * shows one of that item's entries, and its Shengji and Yiwang fees drive the two service buttons.
 * Clicking a slot opens an introduce panel with keyword tips, and the buy button there marks that
 * entry sold, adds the card to the hand and recolors every slot and fee label. The item is the
 * object its caller stores, so sold flags and raised fees remain on it after the panel closes.
 * InitShow must run before the fee handlers, since they read informa.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardShop : MonoBehaviour
{
    static CardShop instance;

    public static CardShop getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public GameObject Panel;  //商店面板
    public List<ShopCard> list;  //物品列表
    public UILabel shengjilabel;  //升级商店标签
    public UILabel yiwanglabel;  //一忘商店标签

    /// <summary>
    /// Set only by InitShow. CityEventPanel.shenwuguanBtn passes its stored object here, so fee and
    /// sold changes made through this field show up on the next visit.
    /// </summary>
    ShopCardALLItem informa;

    public void ShengjiBtn(GameObject button)
    {
        // Only checks affordability. The current fee goes to CardEventPanel in mode 1 together
        // with GetAllNoCard, and nothing is deducted in this method.
        if (HeadPanelManager.getInstance().IsHaveMoney_Card(informa.Shengji)) //如果钱足够
        {
            CardEventPanel.getInstance().ShowCardEventPanel(1, CardManager.getInstance().GetAllNoCard(), informa.Shengji, 0);
        }
    }

    public void YiwangBtn(GameObject button)
    {
        if (HeadPanelManager.getInstance().IsHaveMoney_Card(informa.Yiwang))
        {
            CardEventPanel.getInstance().ShowCardEventPanel(2, CardManager.getInstance().GetAllCard(), informa.Yiwang, 0);
        }

    }


    public void AddShengjiMoney() //增加升级商店费用
    {
        // The first raise from zero jumps to 60 and later raises add 20, so successive calls give
        // 60, 80, 100.
        if (informa.Shengji == 0)
        {
            informa.Shengji += 60;
        }
        else
        {
            informa.Shengji += 20;
        }
        CheckIsEnough_Card();
        shengjilabel.text = informa.Shengji.ToString();
    }

    public void AddYiwangMoney() //增加一忘商店费用
    {
        // Uses the same schedule as the Shengji fee: 0 becomes 60, then each call adds 20.
        if (informa.Yiwang == 0)
        {
            informa.Yiwang += 60;
        }
        else
        {
            informa.Yiwang += 20;
        }
        CheckIsEnough_Card();        
        yiwanglabel.text = informa.Yiwang.ToString();
    }


    public void HidePanel(GameObject button)  //神武馆购物界面取消按钮
    {        
        Panel.SetActive(false);
    }

    public void InitShow(ShopCardALLItem lis)
    {
        informa = lis;
        // Slot i shows entry i, so the entry list must hold at least as many items as there are
        // slots, or the indexer throws.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Init(lis.ShopCardItemList[i]);
        }
        shengjilabel.text = informa.Shengji.ToString();
        yiwanglabel.text = informa.Yiwang.ToString();
        ToolClass.getInstance().IsShowLabelRed(shengjilabel);
        ToolClass.getInstance().IsShowLabelRed(yiwanglabel);
        Panel.SetActive(true);
    }

    public void CheckIsEnough_Card()
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].CheckIsEnough();
        }
        ToolClass.getInstance().IsShowLabelRed(shengjilabel);
        ToolClass.getInstance().IsShowLabelRed(yiwanglabel);
    }

    public GameObject introducepanel;
    public UILabel moneylabel;
    public ShowCardItem showcard;
    ShopCard information;
    public void ShowBuyCardIntroducePanel(ShopCard card)
    {
        // Sold slots open nothing. The price is copied from the slot's money label, and the buy
        // step parses it back from there.
        if (!card.GetInformation().issold)
        {
            information = card;
            moneylabel.text = information.money.text;
            showcard.Init(information.GetInformation().card);
            introducepanel.SetActive(true);
            ShowTiShi();
            ToolClass.getInstance().IsShowLabelRed(moneylabel);
        }
    }

    public void City_shengwuguan_buyback_Btn(GameObject button = null)  //神武馆购物界面取消按钮
    {
        CardKeyPanel.getInstance().HidePanel();
        introducepanel.SetActive(false);
    }

    public void City_shenwuguan_buy_Btn(GameObject button = null)
    {
        // Rechecking issold stops a second click from buying the same slot. int.Parse throws
        // unless the label holds a plain integer.
        if (!information.GetInformation().issold && HeadPanelManager.getInstance().IsCanBuy(int.Parse(information.money.text)))
        {
            // The introduce panel and tips close before the sale is recorded. CheckIsEnough_Card
            // then recolors every slot and fee against the current money.
            City_shengwuguan_buyback_Btn();
            Debug.Log("购买卡牌：" + information.GetInformation().card.CardName);
            information.GetInformation().issold = true;
            CardManager.getInstance().AddShouPai(information.GetInformation().card.CardID, 1, information.GetInformation().card.NowLimit);
            information.ChangeToOut();
            CheckIsEnough_Card();
        }
    }

    string[] Head;
    string[] Text;
    public void ShowTiShi()
    {
        // Keyword must not be null here.
        string[] strlist = information.GetInformation().card.Keyword.Split(',');
        List<String> head = new List<string>();
        List<String> text = new List<string>();
        for (int i = 0; i < strlist.Length; i++)
        {
            // Empty pieces, such as those from "A,,B" or a trailing comma, are skipped.
            if (strlist[i] != string.Empty)
            {
                BattelBuff buff = GlobalDic.getInstance().GetBattelBuffByName(strlist[i]);
                if (buff != null)
                {
                    head.Add(strlist[i]);
                    if (buff.NowLevel == 0)
                    {
                        text.Add(buff.Introduce);
                    }
                    else
                    {
                        text.Add(buff.UpgradeIntroduce);
                    }

                }
                // A word that is both a buff and a word key adds two tips. head and text always
                // grow together, so entry i pairs up in both arrays.
                WordKey wordKey = GlobalDic.getInstance().GetWordKeyDicByName(strlist[i]);
                if (wordKey != null)
                {
                    head.Add(strlist[i]);
                    text.Add(wordKey.Introduce);
                }
            }
        }
        // With no matching keywords the arrays are empty, so the panel shows no tips.
        Head = head.ToArray();
        Text = text.ToArray();
        CardKeyPanel.getInstance().ShowPanel(Head, Text, this.transform.localPosition + new Vector3(312.9f,250f,0));
    }
}
