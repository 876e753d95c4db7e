/*
 * Drives the battle and menu UI panels from one scene-wide component that other code reaches
 * through a static instance set in Awake. Callers use its show/hide pairs to toggle buff tooltips,
 * the mask, the battle result and warning tweens, the monster intention display, the audio toggles
 * and the system menu. Its IEnumerator methods do nothing unless the caller iterates them, for
 * example through StartCoroutine. The prompt-box path starts at ShowSceneBuffPropPromptBox, which
 * stores the chosen scene buff, battle card or prop item in fields. The buttons wired in Start
 * then act on those stored items and close everything through HideSceneBuffPropPromptBox.
 */
using System; //引入命名空间
using System.Collections; //集合
using System.Collections.Generic; //集合
using UnityEngine; //Unity
public class PanelManager : MonoBehaviour
{
    /// <summary>
    /// Filled by Awake; if several PanelManager components exist, the last one to wake is the one
    /// getInstance returns.
    /// </summary>
    private static PanelManager instance = null; //面板管理实例

    public GameObject buffgrid;
    public List<KeyWordsItem> KeyWordsItemlist = new List<KeyWordsItem>();
    /// <summary>
    /// Set by Showbuffgrid and cleared only by Hidebuffgrid, so a second Showbuffgrid call with a
    /// new list is ignored until the grid has been hidden.
    /// </summary>
    private bool isshow = false;            //是否显示关键词回合属性
    /// <summary>
    /// Stays false for the whole run of ShowWarning, so a warning requested while another is
    /// animating is dropped rather than queued.
    /// </summary>
    private bool iscanshow = true;            //是否可以显示警告文本
    public GameObject highestpanel; //遮罩层 

    public TweenScale overpanel; //战斗结束展示界面
    public UILabel ocertext; //战斗结束展示界面文字

    public GameObject gab; //背景位置物体
    public TweenScale panel; //警告文本的面板
    public UILabel text; //警告文本

    public TweenPosition move;
    public KeyWordsItem MonsterIntentionPanel;//怪物意图描述
    public MonsterIntention MonsterIntention;//显示怪物意图箭头

    public UISprite beijingbtn;//背景音乐按钮
    public UISprite yinxiaobtn;//音效音乐按钮
    public GameObject tomenubtn;//回到菜单列表
    public GameObject SystemPanel;//右上角菜单界面
    public GameObject JiFenPanel;
    public UILabel JiFenLabel;

    /// <summary>
    /// Both audio flags start true, which assumes music and effects are on at load; each button
    /// press flips the matching flag and swaps the icon.
    /// </summary>
    private bool beijing = true;
    private bool yinxiao = true;

    /// <summary>
    /// 自定义卡牌相关
    /// </summary>
    private bool showSceneBuff = false;//是否展示场景状态
    private bool showBattelCard = false;//是否展示战斗卡牌
    private bool showPropItemData = false;//是否展示战斗道具
    private bool showMenuCardShow = false;//是否展示菜单卡片

    public GameObject SceneBuffPromptBox;//场景状态展示界面
    public UISprite image;
    public UILabel buffname;
    public UILabel introduce;
    public UISprite kuang;
    public GameObject AddSceneBuffTwoBtn;//自定义界面添加卡牌的两个按钮
    public GameObject CustomCard_AddSceneBuff_Btn;
    public GameObject CustomCard_AddSceneBuff_BackBtn;
    public GameObject CustomCard_DeletSceneBuff_Btn;
    public GameObject CustomCard_DeletSceneBuff_BackBtn;
    public GameObject DeletSceneBuffTwoBtn;//自定义界面删除卡牌的两个按钮
    /// <summary>
    /// Holds the buff from the last ShowBuffPromptBox call; the add and delete button handlers act
    /// on this stored reference, so it is null until a scene buff has been shown.
    /// </summary>
    private SceneBuff SceneBuffItem;//当前SceneBuff数据


    public GameObject CardPromptPanel;//战斗BattelCard卡牌
    public CardPromptBox CardPromptBox;//战斗BattelCard卡牌
    /// <summary>
    /// Holds the card last shown, and the upgrade button changes its NowLimit in place before
    /// redrawing.
    /// </summary>
    private BattelCard BattelCardItem;//当前BattelCard数据
    public GameObject AddBattelCardfThreeBtn;//自定义界面添加卡牌的三个按钮
    public GameObject CustomCard_AddBattelCard_BackBtn;
    public GameObject CustomCard_AddBattelCard_Btn;
    public GameObject CustomCard_UpgradeBattelCard_Btn;
    public UILabel CustomCard_UpgradeBattelCard_Label;

    public GameObject DeletBattelCardTwoBtn;//自定义界面删除卡牌的两个按钮
    public GameObject CustomCard_DeletBattelCard_Btn;
    public GameObject CustomCard_DeletBattelCard_BackBtn;

    public GameObject PropPromptBox;//战斗Propitem道具
    public UILabel Prop_name;
    public UILabel Prop_introduce;
    public UISprite Prop_image;
    public UISprite Prop_kuang;
    /// <summary>
    /// Holds the prop from the last ShowPropPromptBox call, read by the add-prop button handler.
    /// </summary>
    private PropItemData PropItemDataItem;//当前PropItemData数据
    public GameObject AddPropItemDataTwoBtn;//自定义界面添加卡牌的两个按钮
    public GameObject CustomCard_AddPropItemData_Btn;
    public GameObject CustomCard_AddPropItemData_BackBtn;
    public GameObject CustomCard_DeletPropItemData_Btn;
    public GameObject CustomCard_DeletPropItemData_BackBtn;
    public GameObject DeletPropItemDataTwoBtn;//自定义界面删除卡牌的两个按钮

    public GameObject IntroduceCardPanel;
    public ShowCardItem showcard_0;
    public ShowCardItem showcard_1;

    public GameObject CengshuPanel;
    public UILabel cengshu;

    private void Awake()
    {
        instance = this;
    }
    //返回面板管理器实例实例
    public static PanelManager getInstance()
    {
        // Returns null if called before any PanelManager has run Awake, for example from another
        // component's Awake that happens to run first.
        return instance;
    }
    private void Start()
    {
        // The button handlers are bound here rather than in Awake, so every CustomCard_* button
        // field must already be assigned on the component when Start runs.
        InitBtn();
    }
    /// <summary>
    /// 文字展示
    /// </summary>
    public void Showbuffgrid(float x,List<BattelBuffItem> bufflist)
    {
        // Runs only when the grid is hidden and there is at least one buff; a second call while
        // shown does nothing until Hidebuffgrid clears isshow. Each buff is written into the slot
        // at the same index, so KeyWordsItemlist must hold at least as many items as bufflist
        // or the loop throws.
        if (!isshow&&bufflist.Count>0)
        {
            // Only the horizontal position comes from the caller; the grid is always placed at y
            // 0.
            buffgrid.transform.localPosition = new Vector3(x, 0, 0);
            isshow = true;
            // Every slot is hidden first so slots left over from a longer earlier list do not stay
            // visible; only the first bufflist.Count slots are switched back on below.
            for (int i = 0; i < KeyWordsItemlist.Count; i++)
            {
                KeyWordsItemlist[i].gameObject.SetActive(false);
            }
            buffgrid.SetActive(true);

            for (int i = 0; i < bufflist.Count; i++)
            {
                // Builds a suffix for the introduce text. Buffs with AllBatell show a total of
                // value points, or three times value for Liliang at level 1 (value 2 gives 6). An
                // AllBatell buff with a non-empty TongJi gets no suffix. Other buffs show time as
                // points (HuoLi, JiZhi), as a count of uses (ShenSheng, BiXie) or as the number of
                // rounds left.
                string str = string.Empty;
                if (bufflist[i].GetItem().AllBatell)
                {
                    if (bufflist[i].GetItem().BuffCode == "Liliang" && bufflist[i].GetItem().NowLevel == 1)
                    {
                        str = ",共" + (bufflist[i].GetItem().value * 3) + "点";
                    }
                    else
                    {
                        if (bufflist[i].GetItem().TongJi == string.Empty)
                        {
                            str = ",共" + (bufflist[i].GetItem().value) + "点";
                        }
                    }
                }
                else
                {
                    if (bufflist[i].GetItem().BuffCode == "HuoLi" || bufflist[i].GetItem().BuffCode == "JiZhi")
                    {
                        str = ",共" + (bufflist[i].GetItem().time) + "点";
                    }else if (bufflist[i].GetItem().BuffCode == "ShenSheng" || bufflist[i].GetItem().BuffCode == "BiXie")
                    {
                        str = ",共" + (bufflist[i].GetItem().time) + "次";
                    }
                    else
                    {
                        str = ",持续" + bufflist[i].GetItem().time + "回合";
                    }
                    
                }
                
                // At level 1 the upgraded name and introduce text are shown; any other level uses
                // the base text. The image is the same either way.
                if (bufflist[i].GetItem().NowLevel==1)
                {
                    KeyWordsItemlist[i].Show(
                    bufflist[i].GetItem().UpgradeBuffName,
                    bufflist[i].GetItem().UpgradeIntroduce + str,
                    bufflist[i].GetItem().ImageStr);
                }
                else
                {
                    KeyWordsItemlist[i].Show(
                    bufflist[i].GetItem().BuffName,
                    bufflist[i].GetItem().Introduce + str,
                    bufflist[i].GetItem().ImageStr);
                }
                KeyWordsItemlist[i].gameObject.SetActive(true);
            }

            // Tells the NGUI grid to lay out its children again, because the set of active slots
            // has just changed.
            buffgrid.GetComponent<UIGrid>().repositionNow = true;
            
        }
    }
    /// <summary>
    /// 隐藏文字
    /// </summary>
    public void Hidebuffgrid()
    {
        if (isshow)
        {
            buffgrid.SetActive(false);
            isshow = false;
        }
    }
    /// <summary>
    /// 遮罩层开启
    /// </summary>
    public void ShowMask() 
    {
        highestpanel.SetActive(true);
    }
    /// <summary>
    /// 遮罩层关闭
    /// </summary>
    public void HideMask() 
    {
        highestpanel.SetActive(false);
    }
    /// <summary>
    /// 战斗胜利
    /// </summary>
    public IEnumerator Over_Victory() 
    {
        // The label is set after the tween starts but in the same frame, so the panel never shows
        // stale text. The caller can yield on this coroutine to wait until the panel has finished
        // scaling in.
        overpanel.PlayForward();
        ocertext.text = "胜利";
        ocertext.color = Color.green;
        yield return new WaitForSeconds(overpanel.duration);
    }
    /// <summary>
    /// 战斗失败
    /// </summary>
    public IEnumerator Over_Fial() 
    {
        overpanel.PlayForward();
        ocertext.text = "游戏失败";
        ocertext.color = Color.red;
        yield return new WaitForSeconds(overpanel.duration);
    }
    /// <summary>
    /// 隐藏战斗结束展示界面
    /// </summary>
    public void HideFial()
    {
        // Reverses the shared result panel, so it closes after either Over_Victory or Over_Fial.
        overpanel.PlayReverse();
    }
    /// <summary>
    /// 展示警告文本
    /// </summary>
    public IEnumerator ShowWarning(string str,float x=0, float y = 0 ,float waittime=0.8f) 
    {
        // When iscanshow is false the coroutine ends at once and the text is discarded.
        if (iscanshow)
        {
            // The custom position is used only when both x and y are non-zero. A call such as
            // (120, 0) puts the warning at the origin, the same as the default arguments.
            if(x!=0&&y!=0)
            {
                gab.transform.localPosition = new Vector3(x, y, 0);
            }
            else
            {
                gab.transform.localPosition = new Vector3(0,0, 0);
            }
            iscanshow = false;
            text.text = str;
            panel.PlayForward();
            // Keeps the panel open for the tween time plus waittime. With a 0.3 s tween and the
            // default 0.8 s, it scales in and holds for 1.1 s, then reverses for 0.3 s, so new
            // warnings are blocked for 1.4 s in all.
            yield return new WaitForSeconds(panel.duration + waittime);
            panel.PlayReverse();
            yield return new WaitForSeconds(panel.duration);
            iscanshow = true;
        }
    }
    public void Show_MonsterIntentionPanel(string content,string title)
    {
        MonsterIntentionPanel.gameObject.SetActive(true);
        MonsterIntentionPanel.Show(title, content, string.Empty);
    }

    public void Hide_MonsterIntentionPanel()
    {
        MonsterIntentionPanel.gameObject.SetActive(false);
    }


    public void HideIcon()
    {
        MonsterIntention.gameObject.SetActive(false);
    }
    public void ShowIcon()
    {
        MonsterIntention.gameObject.SetActive(true);
        // Always initialises the arrow from the first entry of GetAllMonster, so at least one
        // monster must exist when this is called.
        MonsterIntention.Init(BattelManager.getInstance().GetAllMonster()[0]);
    }

    /// <summary>
    /// Shows name as a label that rises from 50 to 100 units above the intention icon. With the
    /// icon at y 200, the label moves from 250 to 300. The icon's own Play coroutine is started
    /// alongside it and is not waited for.
    /// </summary>
    public IEnumerator Play(string name) 
    {
        move.GetComponent<UILabel>().text = name;
        move.from.x = MonsterIntention.transform.localPosition.x;
        move.from.y = MonsterIntention.transform.localPosition.y+50;
        move.from.z = MonsterIntention.transform.localPosition.z ;
        move.transform.localPosition = move.from;
        move.GetComponent<UILabel>().enabled = true;
        move.to.x = MonsterIntention.transform.localPosition.x;
        move.to.y = MonsterIntention.transform.localPosition.y+100;
        move.to.z = MonsterIntention.transform.localPosition.z ;

        move.PlayForward();
        StartCoroutine( MonsterIntention.Play());
        yield return new WaitForSeconds(move.duration);
        // The label is hidden before the tween is reversed, so the return trip to the start point
        // is never seen.
        move.GetComponent<UILabel>().enabled = false;
        move.PlayReverse();
    }

    public void BeiJingBtn()
    {
        if (beijing)
        {
            AudioManager.GetInstance().StopBg();
            beijing = false;

            beijingbtn.spriteName = "beijingyinyue-guan";
            // The UIButton normal sprite is changed as well as the sprite, so the button shows the
            // new icon again after hover or press states end.
            beijingbtn.GetComponent<UIButton>().normalSprite = "beijingyinyue-guan";
        }
        else
        {
            AudioManager.GetInstance().GoBg();
            beijing = true;

            beijingbtn.spriteName = "beiijngyinyue-kai";
            beijingbtn.GetComponent<UIButton>().normalSprite = "beiijngyinyue-kai";
        }
    }

    public void YinXiaoBtn()
    {
        if (yinxiao)
        {
            AudioManager.GetInstance().ShopTx();
            yinxiao = false;

            yinxiaobtn.spriteName = "texiaoyinyue-guan";
            yinxiaobtn.GetComponent<UIButton>().normalSprite = "texiaoyinyue-guan";
        }
        else
        {
            AudioManager.GetInstance().GoTx();
            yinxiao = true;

            yinxiaobtn.spriteName = "texiaoyinyue-kai";
            yinxiaobtn.GetComponent<UIButton>().normalSprite = "texiaoyinyue-kai";
        }
    }

    public void MainMenu(GameObject button = null)
    {
        // Closing the system panel first also calls PanelHinderMove_Hide, so the movement block
        // set when the panel opened is removed before the scene change.
        SystemPanelHide(null);
        if (BattelManager.getInstance().GetBattelType()==1)
        {
            Debug.Log("跳转征战界面");
            // Battle type 1 passes a callback that opens the ZhengZhan menu and monster panels;
            // every other type returns to the menu with no callback.
            StartCoroutine(SceenChangeManager.getInstance().MainToMenu(delegate ()
            {
                ZhengZhanManager.GetInstance().ZhengZhan_MenuPanel_Show(null);
                ZhengZhanManager.GetInstance().ZhengZhan_AllMonsterPanel_Show(null);
            }));
        }
        else
        {
            Debug.Log("跳转主界面");
            StartCoroutine(SceenChangeManager.getInstance().MainToMenu(null));
        }
        
        // These clears run as soon as the transition coroutine has been started, not after it
        // finishes.
        MoveManager.getInstance().ClearObjs();
        BattelManager.getInstance().ClearHero();
    }

    public void SystemPanelHide(GameObject button = null)
    {
        MoveManager.getInstance().PanelHinderMove_Hide();
        SystemPanel.SetActive(false);
    }

    public void ShowSystemPanel(GameObject button = null)
    {
        // With the menu already shown, the panel opens with the return-to-menu button hidden and
        // without calling PanelHinderMove_Show. SystemPanelHide still calls the matching hide
        // either way.
        if (MenuManager.GetInstance().MenuIsShow())
        {
            SystemPanel.SetActive(true);
            HideToMenuBtn();
        }
        else
        {
            MoveManager.getInstance().PanelHinderMove_Show();
            ShowToMenuBtn();
            // Once shown, the return button is hidden again in a city, during the monster round,
            // or outside the main scene after the battle has ended.
            if (CityEventPanel.getInstance().IsInCity() || BattelManager.getInstance().RoundIsTrue(BattelRound.guaiwu))
            {
                HideToMenuBtn();
            }
            if (!SceenChangeManager.getInstance().IsInMainScene() && BattelManager.getInstance().IsBattleOver())
            {
                HideToMenuBtn();
            }
            SystemPanel.SetActive(true);
        }
    }
    public void ShowToMenuBtn()
    {
        tomenubtn.SetActive(true);
    }

    public void HideToMenuBtn()
    {
        tomenubtn.SetActive(false);
    }

    /// <summary>
    /// The score label is the plain value with the score suffix appended. Calling it again
    /// overwrites the text.
    /// </summary>
    public void Show_JiFenPanel(int value)
    {
        JiFenPanel.SetActive(true);
        JiFenLabel.text = value + "积分";
    }
    public void Hide_JiFenPanel()
    {
        JiFenPanel.SetActive(false);
    }

    public void CheckType(SceneBuff SceneBuff, BattelCard BattelCard, PropItemData PropItemData)
    {
        // Does nothing unless CustomCardManager allows clicks. Each non-null argument overwrites
        // the same label, so when several are passed, the last one checked (the prop) is what
        // remains.
        if (CustomCardManager.GetInstance().IsCanClick())
        {
            if (SceneBuff != null)
            {
                Show_JiFenPanel(SceneBuff.Money);
            }
            if (BattelCard != null)
            {
                int value = BattelCard.CardMoney;
                if (BattelCard.NowLimit == 1)
                {
                    // An upgraded card (NowLimit 1) costs more by CardMoney times upcard. With
                    // CardMoney 100 and upcard 0.5, the label reads 150.
                    value += System.Convert.ToInt32(value*CustomCardManager.GetInstance().upcard);
                }
                Show_JiFenPanel(value);
            }
            if (PropItemData != null)
            {
                Show_JiFenPanel(PropItemData.PropMoney);
            }
        }
    }
    /// <summary>
    /// Each non-null item opens its own box and sets a flag telling HideSceneBuffPropPromptBox
    /// which boxes to close; several boxes can be open at once. The flags are never set back to
    /// false, so later hides also deactivate boxes that were shown in earlier calls.
    /// </summary>
    public void ShowSceneBuffPropPromptBox(SceneBuff SceneBuff, BattelCard BattelCard, PropItemData PropItemData, MenuCardShow MenuCardShow = null
        , bool CustomCardAdd = false, bool CustomCardDelet = false)
    {
        if (SceneBuff != null)
        {
            showSceneBuff = true;
            ShowBuffPromptBox(SceneBuff);
        }
        if (BattelCard!=null)
        {
            showBattelCard = true;
            ShowCardPromptBox(BattelCard);
        }
        if (PropItemData != null)
        {
            showPropItemData = true;
            ShowPropPromptBox(PropItemData);
        }
        if(MenuCardShow!= null)
        {
            showMenuCardShow = true;
            ShowIntroduceCardPanel(MenuCardShow);
        }
        // Paired with the MoveManager HidePanel call in HideSceneBuffPropPromptBox.
        MoveManager.getInstance().ShowPanel();

        // All six button groups are reset first, so a plain preview shows no add or delete buttons
        // left over from the last custom-card call. The groups are then enabled for every item
        // type, whichever item was actually passed.
        AddSceneBuffTwoBtn.SetActive(false);
        AddBattelCardfThreeBtn.SetActive(false);
        AddPropItemDataTwoBtn.SetActive(false);
        DeletSceneBuffTwoBtn.SetActive(false);
        DeletBattelCardTwoBtn.SetActive(false);
        DeletPropItemDataTwoBtn.SetActive(false);
        if (CustomCardAdd)
        {
            AddSceneBuffTwoBtn.SetActive(true);
            AddBattelCardfThreeBtn.SetActive(true);
            AddPropItemDataTwoBtn.SetActive(true);
        }
        if (CustomCardDelet|| CustomCardAdd)
        {
            // The score panel is shown only in custom-card add or delete mode. For a card,
            // ShowCardPromptBox has already called CheckType, and this call gives the same value.
            CheckType(SceneBuff, BattelCard, PropItemData);
        }
        if (CustomCardDelet)
        {
            DeletSceneBuffTwoBtn.SetActive(true);
            DeletBattelCardTwoBtn.SetActive(true);
            DeletPropItemDataTwoBtn.SetActive(true);
        }
    }
    public void HideSceneBuffPropPromptBox(GameObject button = null)
    {
        if (showSceneBuff)
        {
            HideBuffPromptBox();
        }
        if (showBattelCard)
        {
            HideCardPromptBox();
        }
        if (showPropItemData)
        {
            HidePropPromptBox();
        }
        if (showMenuCardShow)
        {
            HideIntroduceCardPanel();
        }
        // Also hides the score panel, which is how every back, add and delete button closes it.
        MoveManager.getInstance().HidePanel();
        Hide_JiFenPanel();
    }
    /// <summary>
    /// Pairs each button object with a handler that takes a GameObject. All six back buttons lead
    /// to the same method that closes every box.
    /// </summary>
    public void InitBtn()
    {
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddSceneBuff_Btn, CustomCard_AddSceneBuff);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddBattelCard_Btn, CustomCard_AddBattelCard);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddPropItemData_Btn, CustomCard_AddPropItemData);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_UpgradeBattelCard_Btn, CustomCard_UpgradeBattelCard);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddSceneBuff_BackBtn, HideSceneBuffPropPromptBox);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddBattelCard_BackBtn, HideSceneBuffPropPromptBox);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_AddPropItemData_BackBtn, HideSceneBuffPropPromptBox);

        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletSceneBuff_Btn, CustomCard_DeletSceneBuff);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletBattelCard_Btn, CustomCard_DeletBattelCard);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletPropItemData_Btn, CustomCard_DeletPropItemData);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletSceneBuff_BackBtn, HideSceneBuffPropPromptBox);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletBattelCard_BackBtn, HideSceneBuffPropPromptBox);
        ToolClass.getInstance().GetBtnAndFunction(CustomCard_DeletPropItemData_BackBtn, HideSceneBuffPropPromptBox);
    }
    private void ShowBuffPromptBox(SceneBuff data)
    {
        SceneBuffItem = data;
        SceneBuffPromptBox.SetActive(true);
        image.spriteName = data.ImageStr;
        introduce.text = data.Introduce;
        // Exactly one of the four grade strings is expected. For any other grade, the name text,
        // colours and frame left from the previous buff stay on screen, while the image and
        // introduce text still change.
        if (data.BuffGrade=="putong")
        {
           buffname.text = data.BuffName+"（黄）";
            introduce.color = HeadPanelManager.getInstance().putong.color;
            buffname.color = HeadPanelManager.getInstance().putong.color;
            kuang.spriteName = "daoju-lv-83";
        }
        if (data.BuffGrade == "youxiu")
        {
            buffname.text = data.BuffName + "（玄）";
            introduce.color = HeadPanelManager.getInstance().youxiu.color;
            buffname.color = HeadPanelManager.getInstance().youxiu.color;
            kuang.spriteName = "daoju-lan-84";
        }
        if (data.BuffGrade == "shishi")
        {
            buffname.text = data.BuffName + "（地）";
            introduce.color = HeadPanelManager.getInstance().shishi.color;
            buffname.color = HeadPanelManager.getInstance().shishi.color;
            kuang.spriteName = "daoju-zi-83";
        }
        if (data.BuffGrade == "chuanshuo")
        {
            buffname.text = data.BuffName + "（天）";
            introduce.color = HeadPanelManager.getInstance().chuanshuo.color;
            buffname.color = HeadPanelManager.getInstance().chuanshuo.color;
            kuang.spriteName = "daoju-jin-84";
        }
    }
    private void HideBuffPromptBox()
    {
        SceneBuffPromptBox.SetActive(false);
    }
    private void CustomCard_AddSceneBuff(GameObject button)
    {
        // Adds the result of Clone() on the stored buff, whereas the delete handler passes the
        // stored reference itself. Both throw if no scene buff has been shown yet.
        CustomCardManager.GetInstance().AddSceneBuff(SceneBuffItem.Clone());
        HideSceneBuffPropPromptBox();
    }
    private void CustomCard_DeletSceneBuff(GameObject button)
    {
        CustomCardManager.GetInstance().DeletSceneBuff(SceneBuffItem);
        HideSceneBuffPropPromptBox();
    }
    private void ShowCardPromptBox(BattelCard data)
    {
        BattelCardItem = data;
        CardPromptPanel.SetActive(true);
        CardPromptBox.Init(data);
        // The label reflects the card's current NowLimit: 0 offers the upgrade and 1 offers the
        // reset. Other values keep the previous text.
        if(BattelCardItem.NowLimit == 0)
        {
            CustomCard_UpgradeBattelCard_Label.text = "升级";
        }
        if (BattelCardItem.NowLimit == 1)
        {
            CustomCard_UpgradeBattelCard_Label.text = "还原";
        }
        CheckType(null, BattelCardItem, null);
    }
    private void HideCardPromptBox()
    {
        CardPromptPanel.SetActive(false);
    }
    private void CustomCard_AddBattelCard(GameObject button)
    {
        CustomCardManager.GetInstance().AddBattelCard(BattelCardItem.Clone());
        HideSceneBuffPropPromptBox();
    }
    private void CustomCard_DeletBattelCard(GameObject button)
    {
        CustomCardManager.GetInstance().DeletBattelCard(BattelCardItem);
        HideSceneBuffPropPromptBox();
    }
    private void CustomCard_UpgradeBattelCard(GameObject button)
    {
        // Toggles NowLimit between 0 and 1 on the stored card itself and leaves other values
        // unchanged. It then redraws through ShowCardPromptBox, so the card view, the label and
        // the score all update.
        if (BattelCardItem.NowLimit == 0)
        {
            BattelCardItem.NowLimit = 1;
        }else if(BattelCardItem.NowLimit == 1)
        {
            BattelCardItem.NowLimit = 0;
        }
        ShowCardPromptBox(BattelCardItem);
    }
    private void ShowPropPromptBox(PropItemData data)
    {
        PropItemDataItem = data;
        PropPromptBox.SetActive(true);
        Prop_introduce.text = data.Introduce;
        Prop_image.spriteName = data.ImageStr;
        // HeadPanelManager sets the name label and frame from the quality, unlike the scene buff
        // box, which chooses them itself.
        HeadPanelManager.getInstance().ChangeColorName(data.Quality, data.Name, Prop_name, Prop_kuang);
    }
    private void HidePropPromptBox()
    {
        PropPromptBox.SetActive(false);
    }
    private void CustomCard_AddPropItemData(GameObject button)
    {
        CustomCardManager.GetInstance().AddPropItemData(PropItemDataItem);
        HideSceneBuffPropPromptBox();
    }
    private void CustomCard_DeletPropItemData(GameObject button)
    {
        // No item is passed here, unlike the other delete handlers.
        CustomCardManager.GetInstance().DeletPropItemData();
        HideSceneBuffPropPromptBox();
    }
    /// <summary>
    /// 菜单卡牌菜单栏
    /// </summary>
    public void HideIntroduceCardPanel()
    {
        IntroduceCardPanel.SetActive(false);
        // Also closes the CardKeyPanel, so both go away together whenever the introduce panel is
        // hidden.
        CardKeyPanel.getInstance().HidePanel();
    }
    public void ShowIntroduceCardPanel(MenuCardShow card)
    {
        showcard_0.Init(card.GetInformation());
        // The left card shows the card as given; the right card shows the result of AddNowLevel on
        // a Clone() of that card.
        BattelCard upgraded = card.GetInformation().Clone().AddNowLevel();
        showcard_1.Init(upgraded);
        IntroduceCardPanel.SetActive(true);
        StartCoroutine(card.ShowTiShi(489.87f));
    }
    public void ShowCengshuPanel(int nub)
    {
        // Values 1 to 3 choose a chapter title and 4 chooses the test notice. Any other number
        // keeps the previous text, but the panel is still shown.
        if (nub==1)
        {
            cengshu.text = "第一篇";
        }
        if (nub == 2)
        {
            cengshu.text = "第二篇";
        }
        if (nub == 3)
        {
            cengshu.text = "第三篇";
        }
        if (nub == 4)
        {
            cengshu.text = "测试版本,不代表最终效果";
        }
        CengshuPanel.SetActive(true);
    }

    public void HiedCengshuPanel()
    {
        CengshuPanel.SetActive(false);
    }
}
