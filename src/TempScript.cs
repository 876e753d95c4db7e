/*
 * Runs several screens of a card game built on the NGUI widgets (UILabel, UISprite, UIGrid).
 * MiJiItem and MiJiValueItem move MainEventPanel through a numbered choice sequence: picks on odd
 * steps lead to value lists on the next even step, and the final pick ends at step 10.
 * ShopPropItem draws one shop slot and hands its data to BuffProShop. ChooseHeroPanel manages hero
 * selection and the nine advancement levels, and saves each hero's highest unlocked level in
 * PlayerPrefs. HeadPanelManager holds the shared money, HP and scene-buff state that the other
 * screens read and change. Every manager sets its static instance in Awake, and the button-wiring
 * Start methods depend on those Awake calls having already run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemNameCode
{
	public string Name { get; set; }
	public string Code { get; set; }
}
public class ItemValue
{
	public string Name { get; set; }
	public string Code { get; set; }
	public List<float[]> value { get; set; }
}
/// <summary>
/// One entry in a kind list; clicking it on step 1, 3 or 5 opens the value list of the following
/// step for the chosen kind.
/// </summary>
public class MiJiItem : MonoBehaviour
{
	public UILabel label;
	private string code = string.Empty;
	private string kindname = string.Empty;
	private int step;
	public void InitLabel(int index, string namestr, string codestr, int ste)
	{
		step = ste;
		code = codestr;
		kindname = namestr;
		// The label reads "index.kindname", e.g. 2 and "X" give "2.X".
		label.text = index + "." + kindname;
	}
	/// <summary>
	/// Any step other than 1, 3 or 5 makes the click do nothing.
	/// </summary>
	public void ChooseType()
	{
		if (step == 1)
		{
			MainEventPanel.getInstance().InitStep(2, kindname);
		}
		if (step == 3)
		{
			MainEventPanel.getInstance().InitStep(4, kindname);
		}
		if (step == 5)
		{
			MainEventPanel.getInstance().InitStep(6, kindname);
		}
	}
}
/// <summary>
/// One value entry; its step decides which MainEventPanel setter receives the values and which step
/// comes next.
/// </summary>
public class MiJiValueItem : MonoBehaviour
{
	public UILabel label;
	private string type;
	private float chuzhi;
	/// <summary>
	/// chuzhi and shengji are shown in the label and later passed on as integers; haoneng is the
	/// energy cost handed to AddEnergy.
	/// </summary>
	private float shengji;
	private float haoneng;
	private int step;
	/// <summary>
	/// Forces step 7. Only type 1 sets the label and cost, e.g. ItemReduce 0.1 gives 1.1 - 0.1 =
	/// 1.0; any other type leaves haoneng at its previous value, which is 0 on a fresh item.
	/// </summary>
	public void InitSpecial(int type, float ItemReduce)
	{
		step = 7;
		if(type == 1)
		{
			label.text = "1.升级后耗能减一" + "[00FF2CFF]" + (1.1f - ItemReduce);
			haoneng = 1.1f - ItemReduce;
		}
	}
	public void Iinit(int index, string ty, float chuzhivalue, float shengjivalue, float haonengvalue, float ItemReduce, int ste)
	{
		step = ste;
		type = ty;
		chuzhi = chuzhivalue;
		shengji = shengjivalue;
		// "JianXue" values take no reduction and skip the zero clamp below, so a negative
		// haonengvalue stays negative.
		if(type != "JianXue")
		{
			haoneng = haonengvalue - ItemReduce;
		}
		else
		{
			haoneng = haonengvalue;
		}
		
		// Other types never cost below zero, e.g. 0.5 with ItemReduce 1 gives -0.5, which becomes
		// 0.
		if(haoneng < 0 && type != "JianXue")
		{
			haoneng = 0;
		}
		// Snaps float subtraction results near 1 and near 0.1 to those exact values so the label
		// and energy stay tidy. The windows are wide: 0.14 also becomes 0.1.
		if(haoneng > 0.95 && haoneng < 1.05)
		{
			haoneng = 1f;
		}
		if(haoneng > 0.08 && haoneng < 0.15)
		{
			haoneng = 0.1f;
		}
		// The label shows the raw input values followed by an NGUI color tag and the adjusted
		// cost, e.g. "3.2-1[00FF2CFF]0.5".
		label.text = index + "." + chuzhivalue + "-" + shengjivalue + "[00FF2CFF]" + haoneng;
	}
	/// <summary>
	/// Steps 2, 4 and 6 each add energy, store their values and advance one step (2→3, 4→5, 6→7).
	/// Step 7 adds energy with the flag set to true and jumps to step 10.
	/// </summary>
	public void ChooseValue()
	{
		if (step == 2)
		{
			MainEventPanel.getInstance().AddEnergy(haoneng, false);
			// chuzhi and shengji must be whole numbers. A value like 2.5 prints as "2.5", and
			// int.Parse throws FormatException.
			MainEventPanel.getInstance().SetCardQuFaType(type, int.Parse(chuzhi.ToString()), int.Parse(shengji.ToString()));
			MainEventPanel.getInstance().InitStep(3, string.Empty);
		}
		if (step == 4)
		{
			MainEventPanel.getInstance().AddEnergy(haoneng, false);
			MainEventPanel.getInstance().SetZhuTi_1(type, int.Parse(chuzhi.ToString()), int.Parse(shengji.ToString()));
			MainEventPanel.getInstance().InitStep(5, string.Empty);
		}
		if (step == 6)
		{
			MainEventPanel.getInstance().AddEnergy(haoneng, false);
			MainEventPanel.getInstance().SetZhuTi_2(type, int.Parse(chuzhi.ToString()), int.Parse(shengji.ToString()));
			MainEventPanel.getInstance().InitStep(7, string.Empty);
		}
		if (step == 7)
		{
			MainEventPanel.getInstance().AddEnergy(haoneng,true);
			MainEventPanel.getInstance().InitStep(10, string.Empty);
		}
	}
}
/// <summary>
/// One shop slot that shows either a prop or a scene buff along with its price. A negative price
/// means the slot is sold out.
/// </summary>
public class ShopPropItem : MonoBehaviour
{
	public GameObject MoneyGO;
	public GameObject BuyGO;

	public GameObject BuffItem;
	public GameObject PropItem;

	public UISprite Buff_iamge;
	public UISprite Buff_kuang;

	public UISprite Prop_iamge;
	public UISprite Prop_kuang;

	public UILabel name;
	public UILabel money;

	private PropItemData prop;
	private SceneBuff buf;

	private int mo;
	private int index;
	/// <summary>
	/// If both pro and buff are non-null, the buff branch runs second, so the buff view is the one
	/// left showing.
	/// </summary>
	public void Init(PropItemData pro,SceneBuff buff, int mone,int inde)
    {
		index = inde;
		mo = mone;
		prop = pro;
		buf = buff;

        if (pro!=null)
        {
			BuffItem.SetActive(false);
			PropItem.SetActive(true);
			Prop_iamge.spriteName = pro.ImageStr;
			name.color = Color.green;
			money.color = Color.green;
			HeadPanelManager.getInstance().ChangeColorName(pro.Quality, pro.Name,name,Prop_kuang);
		}

        if (buff!=null)
        {
			// Buff sprites whose names contain an underscore are drawn at 90x90, all others at
			// 80x80.
			if(buff.ImageStr.Contains("_"))
            {
				Buff_iamge.width = 90;
				Buff_iamge.height = 90;
			}
			else
            {
				Buff_iamge.width = 80;
				Buff_iamge.height = 80;
			}
      
			BuffItem.SetActive(true);
			PropItem.SetActive(false);
			Buff_iamge.spriteName = buff.ImageStr;
			name.color = Color.green;
			money.color = Color.green;
			HeadPanelManager.getInstance().ChangeColorName(buff.BuffGrade, buff.BuffName, name, Buff_kuang);
		}

        // For a sold-out slot the price is hidden, the other object is shown and index becomes -1.
        if (mone < 0)
        {
			index = -1;
			MoneyGO.SetActive(false);
			BuyGO.SetActive(true);
		}
		else
        {
			MoneyGO.SetActive(true);
			BuyGO.SetActive(false);
            // With the discount on, only the shown price drops to 70 percent (100 shows as
            // GetInt(70f)). mo keeps the full price, and that full price is what Choose passes on.
            if (CityEventPanel.getInstance().IsDiscount())
            {
				money.text = ToolClass.getInstance().GetInt(mone*0.7f).ToString();
			}
			else
            {
				money.text = mone.ToString();
			}
		}
		CheckIsEnough();
	}
	public void CheckIsEnough()
    {
		ToolClass.getInstance().IsShowLabelRed(money);
	}
	/// <summary>
	/// Sets mo to -1, which Choose passes on from then on; unlike Init, index keeps its value.
	/// </summary>
	public void ToSoldOut()
    {
		mo = -1;
		MoneyGO.SetActive(false);
		BuyGO.SetActive(true);
	}
	public void Choose()
    {
		BuffProShop.getInstance().ShowIntroduce(buf, prop, mo,index);
	}
}
public class XiaoTiShi : MonoBehaviour
{
	/// <summary>
	/// NGUI calls OnPress(true) on press and OnPress(false) on release, so the tip shows only while
	/// the widget is held.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			MainEventPanel.getInstance().Show_XiaoTiShi(null);
		}
		else
		{
			MainEventPanel.getInstance().Hide_XiaoTiShi(null);
		}
	}
}
/// <summary>
/// Binds the hero-select buttons to ChooseHeroPanel handlers. Unity runs every Awake before any
/// Start for objects active at scene load, so the panel instance exists when Start runs.
/// </summary>
public class ChooseHeroBtnManager : MonoBehaviour
{
	public static ChooseHeroBtnManager getInstance()
    {
		return instance;
    }
	private static ChooseHeroBtnManager instance;
	private void Awake()
	{
		instance = this;
	}
	private void Start()
	{
		InitAllBtn();
	}
	public void InitAllBtn()
	{	
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Sure, ChooseHeroPanel.GetInstance().SureBtn);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Back, ChooseHeroPanel.GetInstance().ReturnBtn);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Hero1, ChooseHeroPanel.GetInstance().ChooseHero1);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Hero2, ChooseHeroPanel.GetInstance().ChooseHero2);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Hero3, ChooseHeroPanel.GetInstance().ChooseHero3);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Hero4, ChooseHeroPanel.GetInstance().ChooseHero4);
		ToolClass.getInstance().GetBtnAndFunction(ChooseHero_Jinjie, ChooseHeroPanel.GetInstance().JinJieBtn);
	}
	public GameObject ChooseHero_Back;
	public GameObject ChooseHero_Sure;
	public GameObject ChooseHero_Hero1;
	public GameObject ChooseHero_Hero2;
	public GameObject ChooseHero_Hero3;
	public GameObject ChooseHero_Hero4;
	public GameObject ChooseHero_Jinjie;
}
public class ChooseHeroPanel : MonoBehaviour
{
	/// <summary>
	/// Builds nine advancement levels, numbered 1 to 9 and all inactive, each text prefixed with
	/// its number. IsActive, InitJinJieItem and GetJinJie all depend on this order.
	/// </summary>
	void Awake()
	{
		instance = this;

		List<string> list = new List<string>();
		list.Add("商城物品费用增加四分之一");
		list.Add("敌人生命和伤害得到加强");
		list.Add("商店和机缘中不会出现升级过的卡片");
		list.Add("通关恢复生命值一半,初始金币减少20");
		list.Add("最大生命值下降四分之一");
		list.Add("全部敌人获得加强BUFF");
		list.Add("商店恢复效果减少三分之一");
		list.Add("战斗收入减少四分之一");
		list.Add("敌人生命和伤害再次得到加强");
		for(int i = 0; i < list.Count; i++)
        {
			JinJie jin = new JinJie();
			jin.index = i + 1;
			jin.introduce = "进阶" + jin.index + "," + list[i];
			jin.isactive = false;
			JinJieList.Add(jin);
		}
	}
	/// <summary>
	/// index is 1-based; 0 or anything above 9 throws ArgumentOutOfRangeException.
	/// </summary>
	public bool IsActive(int index)
    {
		return JinJieList[index - 1].isactive;
	}
	public static ChooseHeroPanel GetInstance()
	{
		return instance;
	}
	private static ChooseHeroPanel instance;
	/// <summary>
	/// Selects hero 1, loads each hero's best level and resets to difficulty 0 with advancement
	/// off. PlayerPrefs.GetInt already returns 0 for a missing key, and each catch falls back to
	/// the same 0.
	/// </summary>
	public void ShowChooseHeroPanel(bool ishave)
	{
		ChooseHero1();
		ChoosePanel.SetActive(true);

		try
		{
			MaxDifficulty_Hero1 = PlayerPrefs.GetInt("MaxDifficulty_Hero1");
		}
		catch (System.Exception)
		{
			MaxDifficulty_Hero1 = 0;
		}
		try
		{
			MaxDifficulty_Hero2 = PlayerPrefs.GetInt("MaxDifficulty_Hero2");
		}
		catch (System.Exception)
		{
			MaxDifficulty_Hero2 = 0;
		}
		try
		{
			MaxDifficulty_Hero3 = PlayerPrefs.GetInt("MaxDifficulty_Hero3");
		}
		catch (System.Exception)
		{
			MaxDifficulty_Hero3 = 0;
		}

		Difficulty = 0;
		duihao.SetActive(false);
		ClickJinjie = false;
		jinjielabel.text = "未开启进阶模式";
	}

	public void HideChooseHeroPanel()
	{
		ChoosePanel.SetActive(false);
	}

	public void InitHeroIntroducePanel(Attribute hero)
	{
		heroname.text = hero.Name;
		shengpin.text = hero.shengpin;
		shengming.text = "生命：" + hero.Max_hp + "/" + hero.Max_hp;
		jinbi.text = "金币：" + hero.InitMoney.ToString();
		jineng.text = hero.jineng;
	}

	public void ReturnBtn(GameObject button)
	{
		HideChooseHeroPanel();
		MenuManager.GetInstance().ShowMenuPanel();
	}
	/// <summary>
	/// Only hero 1 starts a game. The random seed is set to 0, the first Difficulty levels are
	/// activated and the first tutorial panel opens with the hero and difficulty.
	/// </summary>
	public void SureBtn(GameObject button)
	{
		if (ChooseHero == 1)
		{
			Debug.Log("确定角色，开始游戏");
			RandomManager.getInstance().InitSeet(0);
			HideChooseHeroPanel();
			InitJinJieItem(Difficulty);
			XinShouPanel.getInstance().ShowFirstXinShouPanel(ChooseHero, Difficulty);
		}
		else
		{
			StartCoroutine(PanelManager.getInstance().ShowWarning("该人物尚未完善，敬请期待！请选择1号英雄", 0, 0, 0.8f));
		}
	}

	private List<JinJie> JinJieList = new List<JinJie>();
	/// <summary>
	/// Clears every level, then activates the first index levels. For example, 3 activates levels 1
	/// to 3 and 0 leaves all off. A value above 9 throws.
	/// </summary>
	public void InitJinJieItem(int index)
    {
        for (int i = 0; i < JinJieList.Count; i++)
        {
			JinJieList[i].isactive = false;
        }

		for(int i = 0; i < index; i++)
        {
			JinJieList[i].isactive = true;
		}
	}
	/// <summary>
	/// Reads the level from the "Difficulty" PlayerPrefs key rather than the field, adds one and
	/// overwrites the field. The current hero's saved best is raised only if it is lower, e.g.
	/// saved 2 with best 1 stores 3.
	/// </summary>
	public void AddMaxDifficulty()
	{
		Difficulty = PlayerPrefs.GetInt("Difficulty");
		Difficulty++;
		int heroid = MainSceneManager.getInstance().GetHeroId();

		if (heroid == 1)
		{
			if (MaxDifficulty_Hero1 < Difficulty)
			{
				MaxDifficulty_Hero1 = Difficulty;
			}
			PlayerPrefs.SetInt("MaxDifficulty_Hero1", MaxDifficulty_Hero1);
		}
		if (heroid == 2)
		{
			if (MaxDifficulty_Hero2 < Difficulty)
			{
				MaxDifficulty_Hero2 = Difficulty;
			}
			PlayerPrefs.SetInt("MaxDifficulty_Hero2", MaxDifficulty_Hero2);
		}
		if (heroid == 3)
		{
			if (MaxDifficulty_Hero3 < Difficulty)
			{
				MaxDifficulty_Hero3 = Difficulty;
			}
			PlayerPrefs.SetInt("MaxDifficulty_Hero3", MaxDifficulty_Hero3);
		}
	}
	public int GetDifficulty()
    {
		return Difficulty;
	}
	/// <summary>
	/// Acts as a toggle and ignores heroes 2 and 3. Switching off always resets to 0. Switching on
	/// works only for hero 1 and needs a saved best above 0; otherwise a hint is shown.
	/// </summary>
	public void JinJieBtn(GameObject button)
	{
		Debug.Log("点击进阶模式");
		if (ChooseHero != 2 && ChooseHero != 3)
		{
			if (ClickJinjie)
			{
				Difficulty = 0;
				duihao.SetActive(false);
				ClickJinjie = false;
				jinjielabel.text = "未开启进阶模式";
			}
			else
			{
				if (ChooseHero == 1)
				{
					if (MaxDifficulty_Hero1 == 0)
					{
						StartCoroutine(PanelManager.getInstance().ShowWarning("普通模式通关一次开启进阶模式。", 156.3f, -140.2f, 0.8f));
					}
					else
					{
						GetJinJie(MaxDifficulty_Hero1);
					}
				}
			}
		}
	}
	/// <summary>
	/// Clamps the level to the list size (a best of 12 selects level 9), then shows that level's
	/// text. A level of 0 or below matches nothing and changes nothing.
	/// </summary>
	void GetJinJie(int index)
	{
		if (index > JinJieList.Count)
		{
			index = JinJieList.Count;
		}
		for (int i = 0; i < JinJieList.Count; i++)
		{
			if (JinJieList[i].index == index)
			{
				Difficulty = index;
				ClickJinjie = true;
				duihao.SetActive(true);
				jinjielabel.text = JinJieList[i].introduce;
			}
		}
	}
	/// <summary>
	/// The default null parameter lets the same method serve as a button handler and as a direct
	/// call from ShowChooseHeroPanel.
	/// </summary>
	public void ChooseHero1(GameObject button = null)
	{
		Attribute hero = GlobalDic.getInstance().GetHeroAttributeByID(1);
		InitHeroIntroducePanel(hero);
		Hero1.SetActive(true);
		ChooseHero = 1;
	}
	public void ChooseHero2(GameObject button = null)
	{
		Attribute hero = GlobalDic.getInstance().GetHeroAttributeByID(2);
		InitHeroIntroducePanel(hero);
		Hero1.SetActive(false);
		ChooseHero = 2;
		StartCoroutine(PanelManager.getInstance().ShowWarning("该人物尚未完善，敬请期待！", 0, 0, 0.8f));
	}
	public void ChooseHero3(GameObject button = null)
	{
		Attribute hero = GlobalDic.getInstance().GetHeroAttributeByID(3);
		InitHeroIntroducePanel(hero);
		Hero1.SetActive(false);
		ChooseHero = 3;
		StartCoroutine(PanelManager.getInstance().ShowWarning("该人物尚未完善，敬请期待！", 0, 0, 0.8f));
	}
	public void ChooseHero4(GameObject button = null)
	{
	}

	public GameObject ChoosePanel;

	public GameObject duihao;
	public UILabel jinjielabel;

	public UILabel heroname;
	public UILabel shengpin;
	public UILabel shengming;
	public UILabel jineng;
	public UILabel jinbi;

	public GameObject Hero1;

	private int MaxDifficulty_Hero1;
	private int MaxDifficulty_Hero2;
	private int MaxDifficulty_Hero3;
	/// <summary>
	/// The advancement level currently selected; 0 means advancement is off.
	/// </summary>
	private int Difficulty;
	private bool ClickJinjie;

	/// <summary>
	/// The hero picked on the panel; the shown code sets 1, 2 or 3.
	/// </summary>
	private int ChooseHero;
}
public class HeroIntroduce
{
	public string heroname;
	public string shengpin;
	public string shengming;
	public string jineng;
}
public class JinJie
{
	/// <summary>
	/// 1-based level number matched by GetJinJie; isactive is set only through InitJinJieItem.
	/// </summary>
	public int index;
	public string introduce;
	public bool isactive;
}
/// <summary>
/// Binds the city buttons to handlers on CityEventPanel, BuffProShop, YuanShiPanelManager and
/// CardShop; those instances must be set before this Start runs.
/// </summary>
public class CityBtnManager : MonoBehaviour
{
	public static CityBtnManager getInstance()
	{
		return instance;
	}
	private static CityBtnManager instance;
	private void Awake()
	{
		instance = this;
	}
	void Start()
	{
		ToolClass.getInstance().GetBtnAndFunction(City_linglongge_Btn, CityEventPanel.getInstance().linglonggeBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_tianyuange_Btn, CityEventPanel.getInstance().tianyuangeBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_shenwuguan_Btn, CityEventPanel.getInstance().shenwuguanBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_Back_Btn, CityEventPanel.getInstance().HideCityEventPanel);
		ToolClass.getInstance().GetBtnAndFunction(City_linglongge_Back_Btn, BuffProShop.getInstance().HideBuffProShop);
		ToolClass.getInstance().GetBtnAndFunction(City_tianyuange_Back_Btn, YuanShiPanelManager.getInstance().HideYuanShiPanel);
		ToolClass.getInstance().GetBtnAndFunction(City_shenwuguan_Back_Btn, CardShop.getInstance().HidePanel);
		
		ToolClass.getInstance().GetBtnAndFunction(City_linglongge_xili_Btn, BuffProShop.getInstance().XiLiBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_linglongge_buy_Btn, BuffProShop.getInstance().BuyBtn);

		ToolClass.getInstance().GetBtnAndFunction(City_shenwuguan_shengji_Btn, CardShop.getInstance().ShengjiBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_shengwuguan_yiwang_Btn, CardShop.getInstance().YiwangBtn);
		ToolClass.getInstance().GetBtnAndFunction(City_shenwuguan_buy_Btn, CardShop.getInstance().City_shenwuguan_buy_Btn);
		ToolClass.getInstance().GetBtnAndFunction(City_shengwuguan_buyback_Btn, CardShop.getInstance().City_shengwuguan_buyback_Btn);
	}

	public GameObject City_linglongge_Btn;
	public GameObject City_tianyuange_Btn;
	public GameObject City_shenwuguan_Btn;

	public GameObject City_Back_Btn;
	public GameObject City_linglongge_Back_Btn;
	public GameObject City_tianyuange_Back_Btn;
	public GameObject City_shenwuguan_Back_Btn;



	public GameObject City_linglongge_xili_Btn;
	public GameObject City_linglongge_buy_Btn;

	public GameObject City_shenwuguan_shengji_Btn;
	public GameObject City_shengwuguan_yiwang_Btn;
	public GameObject City_shenwuguan_buy_Btn;
	public GameObject City_shengwuguan_buyback_Btn;
}
/// <summary>
/// Header panel that owns the money count, the HP bar and the grid of scene buffs, reached through
/// its static instance.
/// </summary>
public class HeadPanelManager : MonoBehaviour
{
	public UIAtlas PropBuff;
	public UIAtlas PropDaoju;
	public UILabel putong;
	public UILabel youxiu;
	public UILabel shishi;
	public UILabel chuanshuo;
	/// <summary>
	/// Any grade string it does not recognise gets the putong colour and frame.
	/// </summary>
	public void ChangeColor(string type, UILabel name,UISprite kuang)
    {
		if(type == "youxiu")
        {
			name.color = youxiu.color;
			kuang.spriteName = "daoju-lan-84";
		}
		else if(type == "shishi")
        {
			name.color = shishi.color;
			kuang.spriteName = "daoju-zi-83";
		}
		else if(type == "chuanshuo")
        {
			name.color = chuanshuo.color;
			kuang.spriteName = "daoju-jin-84";
		}
		else
        {
			name.color = putong.color;
			kuang.spriteName = "daoju-lv-83";
		}
	}
	private static HeadPanelManager instance;
	void Awake()
	{
		instance = this;
		SceneBuffItemList = new List<SceneBuffItem>();

		// Loads the buff item prefab once; each method that adds a buff instantiates this prefab
		// under SceneBuffGrid.
		SceneBuffItemPrefab = (GameObject)Resources.Load("Prefabs/UI/SceneBuff", typeof(GameObject));
	}
	public static HeadPanelManager getInstance()
	{
		return instance;
	}
	private GameObject SceneBuffItemPrefab;

	public UIGrid SceneBuffGrid;

	private List<SceneBuffItem> SceneBuffItemList;

	public List<SceneBuffItem> GetSceneBuffList()
	{
		return SceneBuffItemList;
	}
	/// <summary>
	/// Puts "_" before each buff number, e.g. buffs 3 and 7 give "_3_7". An empty list gives an
	/// empty string.
	/// </summary>
	public string GetSceneBuffSaveList()
	{
		string str = string.Empty;
		for (int i = 0; i < SceneBuffItemList.Count; i++)
		{
			str = str + "_" + SceneBuffItemList[i].GetData().BuffNumber;
		}
		return str;
	}

	/// <summary>
	/// Resets the timer of buffs whose BattelEvent is "1", then has CombatLogic recompute buff
	/// values after the reset.
	/// </summary>
	public void CardEvent()
	{
		for (int i = 0; i < SceneBuffItemList.Count; i++)
		{
			if (SceneBuffItemList[i].GetData().BattelEvent == "1")
			{
				SceneBuffItemList[i].SetTime(0);
			}
		}
		CombatLogic.getInstance().InitSceneBuffValue();
	}
	public void SceneBuffItemAnima()
    {
        for (int i = 0; i < SceneBuffItemList.Count; i++)
        {
			if(SceneBuffItemList[i].GetData().CombatTrigger == "shi")
            {
				StartCoroutine(SceneBuffItemList[i].PlayAnima());
			}
		}
    }
	/// <summary>
	/// Refunds half the buff's Money using integer division, so 15 refunds 7.
	/// </summary>
	private void RepeatSceneBuff(SceneBuff buff)
	{
		AddMoney(buff.Money/2);
	}
	/// <summary>
	/// Typed buffs keep one slot per Type. A new buff of equal or higher rank replaces the held
	/// one. Otherwise the refund is half the money of the buff already held, not the new one. If no
	/// buff of that Type is held, a new item is added.
	/// </summary>
	private void ReplaceSceneBuff(SceneBuff buff)
	{
		bool isRepeat = false;
		for (int i = 0; i < SceneBuffItemList.Count; i++)
		{
			if (SceneBuffItemList[i].GetData().Type == buff.Type)
			{
				isRepeat = true;
				if (SceneBuffReplace(buff, SceneBuffItemList[i].GetData()))
				{
					Debug.Log("替换buff:" + SceneBuffItemList[i].GetData().BuffName + "使用" + buff.BuffName);
					SceneBuffItemList[i].Init(buff);
					CombatLogic.getInstance().AnalysisSceenBuff_Scene(buff, false);
				}
				else
				{
					RepeatSceneBuff(SceneBuffItemList[i].GetData());
					StartCoroutine(PanelManager.getInstance().ShowWarning("体质与瞳术，只能被高阶或同阶替代,替代失败获取适量金币", 0, 0, 0.8f));
				}
			}
		}
		if (!isRepeat)
		{
			GameObject go = Instantiate(SceneBuffItemPrefab);
			go.transform.parent = SceneBuffGrid.transform;
			go.transform.localScale = new Vector3(1, 1, 1);
			go.transform.localPosition = SceneBuffGrid.transform.localPosition;
			go.GetComponent<SceneBuffItem>().Init(buff);
			StartCoroutine(go.GetComponent<SceneBuffItem>().PlayAnima());
			SceneBuffItemList.Add(go.GetComponent<SceneBuffItem>());
			SceneBuffGrid.repositionNow = true;

			CombatLogic.getInstance().AnalysisSceenBuff_Scene(buff, false);
		}
	}
	/// <summary>
	/// The comparison uses &gt;=, so a buff of the same grade also replaces the held one.
	/// </summary>
	private bool SceneBuffReplace(SceneBuff newscenebuff, SceneBuff oldscenebuff)
	{
		bool isreplace = false;
		int newleixing = GetScenebuffRank(newscenebuff);
		int oldleixing = GetScenebuffRank(oldscenebuff);

		if (newleixing >= oldleixing)
		{
			isreplace = true;
		}
		return isreplace;
	}
	/// <summary>
	/// Ranks the grades 1 to 4 and returns 0 for any other string. For example, a new "chuanshuo"
	/// (4) replaces a "youxiu" (2), while a new "youxiu" does not replace a "shishi" (3).
	/// </summary>
	private int GetScenebuffRank(SceneBuff item)
	{
		int rank = 0;

		if (item.BuffGrade == "chuanshuo")
		{
			rank = 4;
		}

		if (item.BuffGrade == "shishi")
		{
			rank = 3;
		}
		if (item.BuffGrade == "youxiu")
		{
			rank = 2;
		}
		if (item.BuffGrade == "putong")
		{
			rank = 1;
		}
		return rank;
	}
	public SceneBuffItem IsHaveSameSceneBuff(string buffname)
	{
		for (int i = 0; i < SceneBuffItemList.Count; i++)
		{
			if (SceneBuffItemList[i].GetData().BuffName == buffname)
			{
				return SceneBuffItemList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Untyped buffs (empty Type) are unique by name: a duplicate gets a refund and returns false.
	/// Typed buffs always return true, even when the replacement fails.
	/// </summary>
	public bool AddSceneBuff(SceneBuff buff)
	{
		if (buff.Type == string.Empty)
		{
			if (IsHaveSameSceneBuff(buff.BuffName) == null)
			{
				GameObject go = Instantiate(SceneBuffItemPrefab);
				go.transform.parent = SceneBuffGrid.transform;
				go.transform.localScale = new Vector3(1, 1, 1);
				go.transform.localPosition = SceneBuffGrid.transform.localPosition;
				go.GetComponent<SceneBuffItem>().Init(buff);
				StartCoroutine(go.GetComponent<SceneBuffItem>().PlayAnima());
				SceneBuffItemList.Add(go.GetComponent<SceneBuffItem>());
				SceneBuffGrid.repositionNow = true;
				CombatLogic.getInstance().AnalysisSceenBuff_Scene(buff, false);
				return true;
			}
			else
			{
				Debug.Log("具有相同的宝物" + buff.BuffName);
                StartCoroutine(PanelManager.getInstance().ShowWarning("具有相同的宝物，转换为适量金币", 0, 0, 0.8f));
				RepeatSceneBuff(buff);
			}
			return false;
		}
		else
		{
			ReplaceSceneBuff(buff);
		}
		return true;
	}
	/// <summary>
	/// Destroys every item's GameObject and always ends with a fresh empty list, even if the list
	/// was null.
	/// </summary>
	public void ClearSceneBuff()
	{
		if (SceneBuffItemList != null)
		{
			for (int i = 0; i < SceneBuffItemList.Count; i++)
			{
				Destroy(SceneBuffItemList[i].gameObject);
				SceneBuffItemList[i] = null;
			}
			SceneBuffItemList.Clear();
			SceneBuffItemList = null;
		}
		SceneBuffItemList = new List<SceneBuffItem>();
	}

	/// <summary>
	/// Restores a buff without the animation and without any duplicate or type checks, and passes
	/// true to CombatLogic where the other add paths pass false.
	/// </summary>
	public void InitSceneBuff(SceneBuff buff)
	{
		GameObject go = Instantiate(SceneBuffItemPrefab);
		go.transform.parent = SceneBuffGrid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = SceneBuffGrid.transform.localPosition;
		go.GetComponent<SceneBuffItem>().Init(buff);
		SceneBuffItemList.Add(go.GetComponent<SceneBuffItem>());
		SceneBuffGrid.repositionNow = true;

		CombatLogic.getInstance().AnalysisSceenBuff_Scene(buff, true);
	}

	public GameObject ClickIntroducePanel;
	public void ShowClickIntroducePanel()
    {
		ClickIntroducePanel.SetActive(true);
    }

	public void HideClickIntroducePanel()
	{
		ClickIntroducePanel.SetActive(false);
	}

	public UILabel MoneyLabel;
	private int money;
	public int GetMoney()
    {
		return money;
	}
	public void AddMoney(int value)
	{
		money = money + value;
		MoneyLabel.text = money.ToString();
	}
	public void InitMoney(int value)
    {
		money = value;
		MoneyLabel.text = money.ToString();
	}
	/// <summary>
	/// All three checks accept an exact match: money 50 and price 50 returns true, and IsCanBuy
	/// then leaves 0. Only IsCanBuy deducts the money, and only the last two show a warning.
	/// </summary>
	public bool IsHaveMoney_Buy(int value)
	{
		if (money >= value)
		{
			return true;
		}
		return false;
	}
	public bool IsHaveMoney_Card(int value)
	{
		if (money >= value)
		{
			return true;
		}
		StartCoroutine(PanelManager.getInstance().ShowWarning("金币不足！", 0, 0, 0.8f));
		return false;
	}
	public bool IsCanBuy(int value)
	{
		if (money >= value)
		{
			AddMoney(-value);
			return true;
		}
		StartCoroutine(PanelManager.getInstance().ShowWarning("金币不足！", 0, 0, 0.8f));
		return false;
	}
	private int max;
	private int now;
	public UISlider xuetiao;
	public UILabel label;
	public void InitLabel(int nowhp, int maxhp)
	{
		now = nowhp;
		max = maxhp;
		ChangeBar();
	}
	/// <summary>
	/// Removes 20 percent of current HP, with the fraction dropped: 47 loses 9 and becomes 38,
	/// while 3 loses 0.
	/// </summary>
	public void JiYuanEvent()
    {
		int jian = (int)(now * 0.2f);
		if (jian < 0) jian = 0;
		int jieguo = now - jian;
		if (jieguo < 0) jieguo = 1;
		ChangeNowHP(jieguo);
	}
	/// <summary>
	/// Converts both values to float before dividing, so 30 of 60 gives 0.5. A max of 0 gives NaN
	/// or Infinity instead of throwing.
	/// </summary>
	private void ChangeBar()
	{
		xuetiao.value = float.Parse(now.ToString()) / float.Parse(max.ToString());
		label.text = now + "/" + max;
	}
	/// <summary>
	/// Clamps only at max; a negative value can push HP below zero.
	/// </summary>
	public void AddNowHP(int value)
	{
		now = now + value;
		if (now > max)
		{
			now = max;
		}
		ChangeBar();
	}
	/// <summary>
	/// value is a percent and the test is strictly greater. With 50 and max 80 the limit is 40, so
	/// now 40 returns false and 41 returns true.
	/// </summary>
	public bool IsHaveHalfHP(float value)
	{
		var ratio = value / 100;
		float haf = ratio * max;
		if (now > haf)
		{
			return true;
		}
		return false;
	}
	public void RecoveryAllHP(bool isall = true)
	{
		if (isall)
        {
			ChangeNowHP(max);
		}
		else
        {
			// A partial recovery heals 70 percent of max, capped at max by AddNowHP.
			AddNowHP(ToolClass.getInstance().GetInt(max * 0.7f));
		}
    }
	public void ChangeNowHP(int value)
	{
		now = value;
		if (now > max)
		{
			now = max;
		}
		ChangeBar();
	}
	/// <summary>
	/// value is added to max, not assigned, and current HP is lowered if it now exceeds the new
	/// max.
	/// </summary>
	public void ChangeMaxHP(int value)
	{
		max = max + value;
		if (now > max)
		{
			now = max;
		}
		ChangeBar();
	}
	public UISprite iamge;
	public void ChangeIamge(string str)
	{
		iamge.spriteName = str;
	}
	public int GetNowHP()
	{
		return now;
	}
	public int GetMaxHP()
	{
		return max;
	}
	/// <summary>
	/// Adds a grade suffix to the name and sets the colour and frame, skipping whichever widget is
	/// null. Unlike ChangeColor, an unknown grade leaves both widgets unchanged.
	/// </summary>
	public void ChangeColorName(string pinzhi, string na,UILabel namelabel,UISprite Buff_kuang)
    {
		if(pinzhi == "putong")
        {
			if (namelabel != null)
			{
				namelabel.text = na + "(黄)";
				namelabel.color = putong.color;
			}
			if (Buff_kuang != null)
				Buff_kuang.spriteName = "daoju-lv-83";
		}
		if (pinzhi == "youxiu")
		{
			if (namelabel != null)
			{
				namelabel.text = na + "(玄)";
				namelabel.color = youxiu.color;
			}
			if (Buff_kuang != null)
				Buff_kuang.spriteName = "daoju-lan-84";
		}
		if (pinzhi == "shishi")
		{
			if (namelabel != null)
			{
				namelabel.text = na + "(地)";
				namelabel.color = shishi.color;
			}
			if (Buff_kuang != null)
				Buff_kuang.spriteName = "daoju-zi-83";
		}
		if (pinzhi == "chuanshuo")
		{
			if (namelabel != null)
			{
				namelabel.text = na + "(天)";
				namelabel.color = chuanshuo.color;
			}
			if (Buff_kuang != null)
				Buff_kuang.spriteName = "daoju-jin-84";
		}
	}
}
