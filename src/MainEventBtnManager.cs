/*
 * Wires nine button GameObjects, three for the JiYuan dialog and six for the ZiChuang dialog, to
 * MainEventPanel handlers through ToolClass.GetBtnAndFunction, once at Start.
 */
using UnityEngine;

public class MainEventBtnManager : MonoBehaviour
{
    static MainEventBtnManager instance;

    void Awake()
    {
        instance = this;
    }

    public static MainEventBtnManager getInstance()
    {
        return instance;
    }

    public GameObject MainEvent_JiYuan_Hide;        //机缘隐藏按钮
    public GameObject MainEvent_JiYuan_Btn1_Hide;   //机缘第一个按钮
    public GameObject MainEvent_JiYuan_Btn2_Hide;   //机缘第二个按钮

    public GameObject MainEvent_ZiChuang_Name;        //个人名字按钮
    public GameObject MainEvent_ZiChuang_Hide;        //自创界面隐藏按钮
    public GameObject MainEvent_ZiChuang_Chongzhi_Btn;//自创界面重置按钮
    public GameObject MainEvent_ZiChuang_Tishi_Show_Btn;//自创界面提示显示按钮
    public GameObject MainEvent_ZiChuang_Tishi_Hide_Btn;//自创界面提示隐藏按钮
    public GameObject MainEvent_ZiChuang_Wancheng_Btn;//自创界面完成按钮


    void Start()
    {
        //初始化按钮
        InitAllMenuBtn();
    }

    //初始化菜单按钮
    public void InitAllMenuBtn()
    {
        //机缘隐藏按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_JiYuan_Hide, MainEventPanel.getInstance().JiYuanPanel1_Hide);

        //机缘第一个按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_JiYuan_Btn1_Hide, MainEventPanel.getInstance().btn1Active);

        //机缘第二个按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_JiYuan_Btn2_Hide, MainEventPanel.getInstance().btn2Active);

        //自创界面名字按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Name, MainEventPanel.getInstance().MainEvent_ZiChuang_Name);

        //自创界面隐藏按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Hide, MainEventPanel.getInstance().gongfapanelHide);

        //自创界面重置按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Chongzhi_Btn, MainEventPanel.getInstance().ResetBtn);

        //自创界面提示显示按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Tishi_Show_Btn, MainEventPanel.getInstance().Show_XiaoTiShi);

        //自创界面提示隐藏按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Tishi_Hide_Btn, MainEventPanel.getInstance().Hide_XiaoTiShi);

        //自创界面完成按钮
        ToolClass.getInstance().GetBtnAndFunction(MainEvent_ZiChuang_Wancheng_Btn, MainEventPanel.getInstance().FinishBtn);
    }
}
