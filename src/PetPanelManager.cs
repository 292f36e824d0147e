/*
 * Drives the pet screen for one pet at a time, identified by the static 1-based curPetID. OnEnable
 * picks the saved pet and clicks its grid entry. UpdateUI then fills either the owned view,
 * showing the current and max-level cards, or the not-owned view, showing the price and model. The
 * button handlers buy a pet, raise it one level or set it to max level, paying by charge point,
 * coins or diamonds, and each refreshes the UI. When currency is short, the top-up callback only
 * writes the static callBackType, and Update later runs the matching completion on the main loop.
 * Every per-pet array and list is indexed with curPetID - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using ZPStudio;

public class PetPanelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has awoken.
    /// </summary>
    public static PetPanelManager instance;
    public GameObject PetListGo;

    /// <summary>
    /// Taken from PetListGo in Awake; its list has one entry per pet, indexed by curPetID - 1.
    /// </summary>
    private PetChooseGridCreator PetCreat;

    [Header("当前宠物等级")]
    public PetUI PrePet;
    [Header("最终宠物等级")]
    public PetUI LastPet;

    public GameObject HavePetParent;
    public GameObject NotHavePetParent;

    [Header("未拥有的宠物")]
    public Transform notPetModelParent;
    public UILabel notPetName;
    public UILabel notPetSkill;
    public GameObject[] MoneyHint;
    public GameObject[] CurryHint;
    public UISprite[] CurryIcon;
    public UILabel[] CurryCount;


    [Header("货币显示")]
    public UILabel showCoinUI;
    public UILabel showDiaUI;

    [Header("宠物等级B~S")]
    public Texture[] PetLevelPic;

    [Header("全宠物按钮")]
    public GameObject btnAllPet;


    [Header("计费按钮显示文字")]
    public UILabel[] payBtnHintList;

    /// <summary>
    /// Static, so the selected pet persists between panel openings; valid values are 1 to 8, which
    /// match petValue and the SetModel switch.
    /// </summary>
    public static int curPetID;

    /// <summary>
    /// Per-pet price, indexed by curPetID - 1. Values below 100 are cast to ChargeID and paid as
    /// charge points; larger values are coin prices. For example, pet 1 costs 2000 coins and pet 2
    /// uses charge point 35.
    /// </summary>
    private int[] petValue = new int[] { 2000, 35, 36, 38, 37, 6000, 39, 40 };

    [Header("右边宠物位置")]
    public List<PetPosition> haveRightPetPos;

    [Header("左边宠物位置")]
    public List<PetPosition> haveLeftPetPos;

    [Header("中间宠物位置")]
    public List<PetPosition> norHavePetPos;

    /// <summary>
    /// When true, BtnBack only hides this panel and resets the flag; when false it reopens the role
    /// and menu panels instead.
    /// </summary>
    public static bool IsFromGame = false;

    /// <summary>
    /// Written by the currency top-up callbacks and read every frame by CallBackUpdateUI, which
    /// resets it to None, so each pending action runs once.
    /// </summary>
    public static CallBackType callBackType = CallBackType.None;

    void Awake()
    {
        instance = this;
        // PetListGo must carry a PetChooseGridCreator, because CreatPetList and OnEnable both go
        // through PetCreat.
        PetCreat = PetListGo.GetComponent<PetChooseGridCreator>();
        CreatPetList();
    }

    void OnEnable()
    {
        //根据当前存储调用宠物强制第一次刷新
        curPetID = Pet_Manager.GetCurPet() == 0 ? 1 : Pet_Manager.GetCurPet();
        // A stored pet of 0 falls back to pet 1, and a stored 3 clicks list entry 2. Awake has
        // already filled the list through CreatPetList before this first OnEnable.
        PetCreat.GetList()[curPetID - 1].OnClick();
        if (UIManager.isShowGiftInPet)
        {
            ShowGiftManager.ShowGift("宠物界面");
        }
    }

    void Update()
    {
        GetKeyEsc();
        // Polling here lets purchase callbacks that fire outside this panel finish their work on
        // the next frame.
        CallBackUpdateUI();
    }

    private void GetKeyEsc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While a window panel is open, Escape does nothing here.
            if (UIManager.instance.IsWindowPanel())
            {
                return;
            }

            GameObject giftPanel = UIManager.instance.GetPanel("GiftBagPanel");
            // Escape closes a visible gift bag first; only when none is showing does it leave the
            // pet panel.
            if (giftPanel != null && giftPanel.activeSelf)
            {
                UIManager.instance.HidePanel("GiftBagPanel", false);
            }
            else
            {
                BtnBack();
            }
        }
    }

    //生成列表创建按钮
    private void CreatPetList()
    {
        // Grids are built only when the list is empty, so a repeated Awake does not add duplicate
        // entries.
        if (PetCreat.GetList().Count == 0)
        {
            PetCreat.CreateGrids();
        }
    }

    public void UpdateUI()
    {
        // prepetdata uses the pet's current relay level, and lastpetdata uses the relay level that
        // matches PetMaxLevel. A level above 0 means the pet is owned; otherwise prepetdata
        // supplies the not-owned view's name and skill.
        var prepetdata = ConfigManager.Instance.GetPetConfig(curPetID, Pet_Manager.GetPetRelayLevel(curPetID));
        var lastpetdata = ConfigManager.Instance.GetPetConfig(curPetID, Pet_Manager.GetPetRelayLevelByLvele(Pet_Manager.PetMaxLevel));
        if (Pet_Manager.GetPetLevel(curPetID) > 0)
        {
            HavePetParent.SetActive(true);
            NotHavePetParent.SetActive(false);
            ShowCurPet(prepetdata);
            ShowMaxPet(lastpetdata);
        }
        else
        {
            HavePetParent.SetActive(false);
            NotHavePetParent.SetActive(true);
            ShowNotPet(prepetdata);
            ShowPayBtnHint();
        }

        // The currency bar and the grid highlight are refreshed in both branches.
        UpdateCurry();
        UpdateChooseList();
    }

    private void ShowCurPet(PetXmlData curData)
    {
        //显示当前等级
        if (Pet_Manager.GetPetRelayLevel(curPetID) < 3)
        {
            // The current-level card is shown only while the relay level is below 3; at 3 only the
            // max card remains.
            PrePet.petGo.SetActive(true);
            PrePet.petName.text = curData.name;
            PrePet.petSkill.text = curData.skill;
            PrePet.petModelParent.localPosition = new Vector3(-18, 0, -500);

            GameObject tempPet = Pet_Manager.CreatPet(curData.model);
            SetModel(tempPet, PrePet.petModelParent, false, PetLocalPos.左边);
            // The level picture below uses relay level minus one, so relay level 2 shows the
            // second PetLevelPic texture.
            PrePet.petLevelText.text = "等级:" + (Pet_Manager.GetPetLevel(curPetID));
            //根据传奇等级设置显示图片
            PrePet.petLevel.spriteName = PetLevelPic[Pet_Manager.GetPetRelayLevel(curPetID) - 1].name;
        }
        else
        {
            PrePet.petGo.SetActive(false);
        }

    }

    private void ShowMaxPet(PetXmlData MaxData)
    {
        LastPet.petName.text = MaxData.name;
        LastPet.petSkill.text = MaxData.skill;

        // The max card's model and its picture (index 2) are the same whatever the pet's current
        // level is.
        GameObject temlPet = Pet_Manager.CreatPet(curPetID, 3);
        LastPet.petModelParent.localPosition = new Vector3(-76, 0, -500);

        SetModel(temlPet, LastPet.petModelParent, true, PetLocalPos.右边);

        //原型传奇play
        LastPet.petModelParent.GetChild(0).GetComponent<Animation>().Play("stand");
        LastPet.petLevel.spriteName = PetLevelPic[2].name;
        //如果已经满级就隐藏按钮，修改传奇位置
        if (Pet_Manager.GetPetLevel(curPetID) >= Pet_Manager.PetMaxLevel)
        {
            // At max level, the upgrade buttons are hidden, the background's first child is shown
            // and the card moves to x = -554. Otherwise it sits at x = -296. In both cases y and z
            // are kept.
            LastPet.BtnGo.SetActive(false);
            LastPet.petBg.transform.GetChild(0).gameObject.SetActive(true);
            LastPet.petGo.transform.localPosition = new Vector3(-554, LastPet.petGo.transform.localPosition.y, LastPet.petGo.transform.localPosition.z);
        }
        else
        {
            LastPet.BtnGo.SetActive(true);
            LastPet.petBg.transform.GetChild(0).gameObject.SetActive(false);
            LastPet.petGo.transform.localPosition = new Vector3(-296, LastPet.petGo.transform.localPosition.y, LastPet.petGo.transform.localPosition.z);
        }
    }

    private void ShowNotPet(PetXmlData curData)
    {
        notPetName.text = curData.name;
        notPetSkill.text = curData.skill;

        // A charge-point price shows the yuan text from the pay config on every MoneyHint. A coin
        // price shows the number on every CurryCount instead. CurryHint and CurryCount must be at
        // least as long as MoneyHint.
        if (petValue[curPetID - 1] < 100)
        {
            PayCost data = ConfigManager.Instance.GetPayConfig((ChargeID)petValue[curPetID - 1]);

            for (int i = 0; i < MoneyHint.Length; i++)
            {
                MoneyHint[i].SetActive(true);
                CurryHint[i].SetActive(false);
                //为了点击的时候背景理所当然的区分
                UIManager.instance.ShowPayText(MoneyHint[i].GetComponent<UILabel>(), data.GetYuan() + "元购买", 25);
            }
        }
        else
        {
            for (int i = 0; i < MoneyHint.Length; i++)
            {
                MoneyHint[i].SetActive(false);
                CurryHint[i].SetActive(true);
                CurryCount[i].text = "" + petValue[curPetID - 1];
            }

        }

        // The not-owned model always uses the middle position list via PetLocalPos.中间.
        notPetModelParent.localPosition = new Vector3(0, -78, -500);
        GameObject go = Pet_Manager.CreatPet(curPetID, 3);
        SetModel(go, notPetModelParent, true, PetLocalPos.中间);
        //原型传奇play
        notPetModelParent.GetChild(0).GetComponent<Animation>().Play("stand");


    }

    //刷新上方货币栏显示
    public void UpdateCurry()
    {
        showCoinUI.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin) + "";
        showDiaUI.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond) + "";
    }


    /// <summary>
    /// 显示模型在UV中并切适配动画,大父是否转体
    /// </summary>
    private void SetModel(GameObject child, Transform parent, bool isFather = false, PetLocalPos local = PetLocalPos.右边)
    {
        // Scale and rotation of the parent are reset before placing the model. 右边 picks
        // haveRightPetPos and 中间 picks norHavePetPos; any other value, including 左边, picks
        // haveLeftPetPos. The chosen list needs an entry at curPetID - 1.
        Vector3 pos = Vector3.one;
        parent.localScale = Vector3.one;
        parent.localEulerAngles = Vector3.zero;
        if (local == PetLocalPos.右边)
        {
            pos = haveRightPetPos[curPetID - 1].petPosition;
        }
        else if (local == PetLocalPos.中间)
        {
            pos = norHavePetPos[curPetID - 1].petPosition;
        }
        else
        {
            pos = haveLeftPetPos[curPetID - 1].petPosition;
        }

        // Pets 1, 2 and 7 use scale 600 and pass false. Pets 3 to 6 use 60000 and pass isFather.
        // Pet 8 uses 60000 and takes the UIManager default for the last argument. Any other id
        // places no model.
        switch (curPetID)
        {
            case 1:
                UIManager.instance.SetModel(child, parent, pos, new Vector3(600, 600, 600), new Vector3(0, 187, 0), false);
                break;

            case 2: //恶魔
                UIManager.instance.SetModel(child, parent, pos, new Vector3(600, 600, 600), new Vector3(0, 187, 0), false);
                break;

            case 3: //猫
            case 4:
            case 5: //猪
            case 6: //狗
                UIManager.instance.SetModel(child, parent, pos, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0), isFather);
                break;
            case 7:
                UIManager.instance.SetModel(child, parent, pos, new Vector3(600, 600, 600), new Vector3(0, 187, 0), false);
                break;
            case 8:
                UIManager.instance.SetModel(child, parent, pos, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0));
                break;


        }
    }


    private void UpdateChooseList()
    {
        // The all-pets button is hidden once the PetGift record equals 1 or every pet is owned.
        if (GameRecordUtil.GetInt("PetGift") == 1 || Pet_Manager.IsGetAllPet())
        {
            btnAllPet.SetActive(false);
        }
        else
        {
            btnAllPet.SetActive(true);
        }

        var temlPetUI = PetCreat.GetList();

        for (int i = 0; i < temlPetUI.Count; i++)
        {
            // Only the entry at curPetID - 1 shows its foreground, so exactly one pet appears
            // selected.
            temlPetUI[i].foreGround.SetActive(i == curPetID - 1);
        }
    }

    /// <summary>
    /// 刷新购买宠物计费点或者道具
    /// </summary>
    private void ShowPayBtnHint()
    {
        for (int i = 0; i < payBtnHintList.Length; i++)
        {
            // Each pay button label gets the same purchase text.
            UIManager.instance.ShowPayBtn(payBtnHintList[i], "购买", false);
        }
    }

    //===================按钮操作==========
    /// <summary>
    /// 购买宠物
    /// </summary>
    public void BtnBuyPet()
    {
        WDebug.WLog("购买宠物");

        // The log label is the pet name plus the action; for example, pet 1 gives the fox name
        // followed by 购买.
        TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "购买"), "备注");

        if (petValue[curPetID - 1] < 100)   //小于100是计费点，大于等于100表示金币价格
        {
            // Special users pay through SpecialUserPanel, whose success action only refreshes the
            // UI. The return skips the normal payment call.
            if (UIManager.isSpecialUser)//感叹号的付费
            {
                //通知窗口
                SpecialUserPanel.Show(
                    TSingleton<ItemManager>.Instance.PetId2ItemId(curPetID),
                    (ChargeID)petValue[curPetID - 1],
                    () =>
                    {
                        BuyPetSucessed(ChargeID.None, true, null);
                    },
                    (int)TSingleton<ItemManager>.Instance.PetId2ItemId(curPetID), 1);

                return;
            }

            // BuyPetSucessed is the payment callback and refreshes the UI whatever the result.
            TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)petValue[curPetID - 1], BuyPetSucessed);
        }
        else
        {
            // With enough coins, the price is deducted, level 1 marks the pet as owned and the UI
            // refreshes. The tag argument is 29 + curPetID - 1, which is 29 for pet 1.
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= petValue[curPetID - 1])
            {

                GameRecordUtil.AddCurrency(UICurrencyType.Coin, -petValue[curPetID - 1], (UICurrencyType)(29 + curPetID - 1));
                Pet_Manager.SetPetLevel(curPetID, 1);

                BuyPetSucessed(ChargeID.None, true, null);
            }
            else
            {
                // Without enough coins, a 10000-coin top-up opens. Its callback sets 购买, so the
                // next Update runs buySuccessCallBack, which charges the price and grants the pet.
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, () => { callBackType = CallBackType.购买; }, false, 29 + curPetID - 1);
            }

        }
    }

    /// <summary>
    /// 升级宠物
    /// </summary>
    public void BtnLevelUpPet()
    {
        WDebug.WLog("升级宠物");
        musicManager.self.onClickBtn();

        // Each level costs 2000 coins and is refused at PetMaxLevel. The tag is 59 + curPetID, so
        // pet 1 gives 60.
        if (Pet_Manager.GetPetLevel(curPetID) < Pet_Manager.PetMaxLevel)
        {
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= 2000)
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Coin, 2000, (UICurrencyType)(59 + curPetID));
                Pet_Manager.SetPetLevel(curPetID, Pet_Manager.GetPetLevel(curPetID) + 1);
                TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "升级"), "备注");
                UpdateUI();
                UITipsShow.self.showAlertTip("升级宠物成功");
            }
            else
            {
                // With too few coins, the level-up is deferred through 升级 to levelSuccessCallBack
                // after the coin top-up.
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, () => { callBackType = CallBackType.升级; }, false, 59 + curPetID);
            }
        }
        else
        {
            UITipsShow.self.showAlertTip("宠物已满级");
        }
    }

    /// <summary>
    /// 一键满级宠物
    /// </summary>
    public void BtnOneKeyLevel()
    {
        WDebug.WLog("一键满级宠物");

        // CostCurrency returns whether the 100 diamonds were taken, with tag 45 + curPetID. On
        // failure, a 120-diamond top-up is offered and the level change is deferred to
        // oneKeySuccess.
        if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 100, (UICurrencyType)(45 + curPetID)))
        {
            Pet_Manager.SetPetLevel(curPetID, Pet_Manager.PetMaxLevel);
            TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "一键满级"), "备注");
            UpdateUI();
        }
        else
        {
            GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, () => { callBackType = CallBackType.一键满级; }, false, 45 + curPetID);
        }
    }
    /// <summary>
    /// 回退
    /// </summary>
    public void BtnBack()
    {
        musicManager.self.onClickBtn();
        // Entered from a game, the panel only closes; otherwise the role and public menu panels
        // are shown again first.
        if (IsFromGame)
        {
            UIManager.instance.HidePanel("PetPanel_W", false);
            IsFromGame = false;
        }
        else
        {
            UIManager.instance.ShowPanel("Role_Panel");
            UIManager.instance.ShowPanel("PublicMenuPanel");
            UIManager.instance.HidePanel("PetPanel_W", false);
        }
    }



    /// <summary>
    /// 购买金币
    /// </summary>
    public void BtnBuyCoin()
    {
        musicManager.self.onClickBtn();
        // No completion callback is passed here, so the currency bar is not refreshed by this
        // call.
        GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true);
    }

    /// <summary>
    /// 购买钻石
    /// </summary>
    public void BtnBuyDia()
    {
        musicManager.self.onClickBtn();
        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true);
    }

    /// <summary>
    /// 购买宠物大礼包
    /// </summary>
    public void BtnAllPet()
    {
        TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", "宠物礼包界面", "备注");
        // The gift type is set after the panel is shown; Escape then closes this gift bag before
        // leaving the pet panel.
        UIManager.instance.ShowPanel("GiftBagPanel", 1000);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
    }


    /// <summary>
    /// 按钮控件设置选择宠物
    /// </summary>
    public void SetPetFight()
    {
        // Only an owned pet can be set to fight; for unowned pets the call does nothing.
        if (Pet_Manager.GetPetLevel(curPetID) > 0)
        {
            PetCreat.SetChoosePet(curPetID);
            UITipsShow.self.showAlertTip("宠物已出战");
        }
    }

    /// <summary>
    /// 弹性移动
    /// </summary>
    public void OnClickRight()
    {
        // These move the grid to fixed x positions, -550 for right and -230 for left, with spring
        // strength 5.
        SpringPanel.Begin(PetCreat.gameObject, new Vector3(-550, -18, 0), 5f);
    }
    public void OnClickLeft()
    {
        SpringPanel.Begin(PetCreat.gameObject, new Vector3(-230, -18, 0), 5f);
    }

    #region 计费回调
    /// <summary>
    /// 购买宠物成功 失败 
    /// </summary>
    private void BuyPetSucessed(ChargeID id, bool isSuccess, object data)
    {
        // The id, result and data are ignored; every call just redraws the panel.
        UpdateUI();
    }
    private string GetPetName(int index, string type)
    {
        // Builds the log label from the pet's name and the action. Ids outside 1 to 8 return an
        // empty string.
        switch (index)
        {
            case 1:
                return "小狐狸" + type;
            case 2:
                return "小恶魔" + type;
            case 3:
                return "宠物猫" + type;
            case 4:
                return "小狮子" + type;
            case 5:
                return "宠物猪" + type;
            case 6:
                return "宠物狗" + type;
            case 7:
                return "小熊猫" + type;
            case 8:
                return "宠物兔" + type;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 回调刷新
    /// </summary>
    private void CallBackUpdateUI()
    {
        // At most one pending action runs per frame, and the flag is cleared afterwards, so an
        // action set twice before a frame still runs once.
        if (callBackType != CallBackType.None)
        {
            switch (callBackType)
            {
                case CallBackType.购买:
                    buySuccessCallBack();
                    break;
                case CallBackType.升级:
                    levelSuccessCallBack();
                    break;
                case CallBackType.一键满级:
                    oneKeySuccess();
                    break;
                case CallBackType.宠物礼包:
                    UpdateUI();
                    break;
            }

            callBackType = CallBackType.None;
        }
    }
    /// <summary>
    /// 购买成功回调
    /// </summary>
    private void buySuccessCallBack()
    {
        WDebug.WLog("购买成功回调");
        // The coin price is charged at completion time with the same tag as BtnBuyPet: 29 +
        // curPetID - 1.
        GameRecordUtil.AddCurrency(UICurrencyType.Coin, -petValue[curPetID - 1], (UICurrencyType)(29 + curPetID - 1));
        Pet_Manager.SetPetLevel(curPetID, 1);
        BuyPetSucessed(ChargeID.None, true, null);
    }

    /// <summary>
    /// 升级回调
    /// </summary>
    private void levelSuccessCallBack()
    {
        WDebug.WLog("升级购买回调");
        Pet_Manager.SetPetLevel(curPetID, Pet_Manager.GetPetLevel(curPetID) + 1);
        TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "升级"), "备注");
        // The tag 29 + (curPetID - 1) + 31 equals 59 + curPetID, as in BtnLevelUpPet; for example,
        // pet 2 gives 61. The level is raised before the coins are charged.
        GameRecordUtil.CostCurrency(UICurrencyType.Coin, 2000, (UICurrencyType)(29 + (curPetID - 1) + 31));
        UITipsShow.self.showAlertTip("升级宠物成功");
        UpdateUI();
    }
    /// <summary>
    /// 一键满级
    /// </summary>
    private void oneKeySuccess()
    {
        WDebug.WLog("一键满级回调");
        // The tag 29 + (curPetID - 1) + 17 equals 45 + curPetID, as in BtnOneKeyLevel; for
        // example, pet 3 gives 48.
        GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 100, (UICurrencyType)(29 + (curPetID - 1) + 17));
        Pet_Manager.SetPetLevel(curPetID, Pet_Manager.PetMaxLevel);
        TSingleton<LogSender>.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "一键满级"), "备注");
        UpdateUI();
    }


    #endregion 计费回调
}
