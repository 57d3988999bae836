/*
 * Drives the role selection screen: Awake caches the skill panel widgets, and InitComp caches the
 * list widgets, builds the 3D preview and fills the role list. OnToggleType fixes a role order on
 * its first call and reuses it afterwards. CreateDownItems then builds or reuses one toggle per
 * role and, unless UIRoleMgr asks for a preselection, shows the selected entry through
 * OnClickShow. Showing a role swaps the preview model, plays the description animations and fills
 * the three talent slots through ShowRoleSkill, which stores each slot's data in talentsDic for
 * RefreshCurTalent and the upgrade handlers. selectGo, whose name is the role id, is the selection
 * shared by the dress, buy and upgrade handlers.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class UIRole : UIBase
{
	private UITop uitop;
	private UIGrid itemGrid;
	private GameObject dragPlayer;
	private UILabel showDescribe;
	private UILabel curHP;
	private UILabel curDefence;
	private Animation desDownAnim;
	private Animation desUpAnim;
	/// <summary>
	/// Timer handle for the pending hide of the description panels; kept so that repeat clicks
	/// reset it and OnDisable removes it.
	/// </summary>
	private System.Object roleIntro;
	
	private UIToggle itemToggle;
	private List<PlayerDataComp> roles;
	/// <summary>
	/// True until the first OnToggleType, which sorts the roles once and records their ids in
	/// roleSorted; later calls rebuild roles in that recorded order.
	/// </summary>
	private bool needSorted = true;
	private List<int> roleSorted=new List<int>();
	/// <summary>
	/// Compared with the clicked toggle's name, so the model is swapped only when a different role
	/// is shown.
	/// </summary>
	private string playerName=string.Empty;
	private List<UIToggle> itemList;
	private PlayerDataComp selectPlayer;
	private UIPlayer curPlayer;
	private GameObject heroParent;
	/// <summary>
	/// CreateDownItems sets this back to false, so the automatic OnClickShow it triggers plays no
	/// click sound and later clicks do.
	/// </summary>
	private bool firstShowclick=false;
	private GameObject selectGo;
	
	/// <summary>
	/// Lets the first OnClickShow show the description panels even when selectGo already equals the
	/// clicked object, which happens when CreateDownItems passes selectGo itself.
	/// </summary>
	private bool onlyOnce=true;
	
	/// <summary>
	/// Caches the skill panel widgets before InitComp runs, because InitComp ends in OnToggleType,
	/// which can reach ShowRoleSkill and RefreshCurTalent, and both use these fields.
	/// </summary>
	void Awake()
	{
		base.Awake ();
		redDot = this.transform.Find("roleInfo/skill/btnLevelUp/Sprite").gameObject;
		btnShowSkill = this.transform.Find("btnRoleSkill").gameObject;
		curTalentTxt=this.transform.Find("roleInfo/skill/curSkill/icon").GetComponent<UITexture>();
		curTalentName = this.transform.Find("roleInfo/skill/curSkill/name").GetComponent<UILabel>();
		curTalentLevel = this.transform.Find("roleInfo/skill/curSkill/level").GetComponent<UILabel>();
		curTalents = new GameObject[3]; 
		curTalentsTxt = new UITexture[3];
		curTalentsBlack = new GameObject[3];
		curTalentsLevel = new UILabel[3];
		// Slots are found by the child names skill1 to skill3; the same names choose the level cap
		// in RefreshCurTalent and the target level in OnBuyCallBack.
		for (int i = 0; i < 3; i++) 
		{
			string talents = new StringBuilder().Append("roleInfo/skill/items/skill").Append(i + 1).ToString();
			string talentsTxt = new StringBuilder().Append("roleInfo/skill/items/skill").Append(i + 1).Append("/icon").ToString();
			string talentsBlack = new StringBuilder().Append("roleInfo/skill/items/skill").Append(i + 1).Append("/Black").ToString();
			string talentsLevel = new StringBuilder().Append("roleInfo/skill/items/skill").Append(i + 1).Append("/Level").ToString();
			curTalents[i] = this.transform.Find(talents).gameObject;
			curTalentsTxt[i] = this.transform.Find(talentsTxt).GetComponent<UITexture>();
			curTalentsBlack[i] = this.transform.Find(talentsBlack).gameObject;
			curTalentsLevel[i] = this.transform.Find(talentsLevel).GetComponent<UILabel>();
			// A slot click works only once ShowRoleSkill has added that slot's talentsDic entry.
			UIEventListener.Get(curTalents[i]).onClick = RefreshCurTalent;
		}
		skillPoints = this.transform.Find("roleInfo/skill/skillCount/Label").GetComponent<UILabel>();
		talentEffects = this.transform.Find("roleInfo/skill/skillDes").GetComponent<UIRoleSkillEffect>();
		btnLevelUp = this.transform.Find("roleInfo/skill/btnLevelUp").gameObject;
		btnRMBUpMax = this.transform.Find("roleInfo/skill/btnRMB").gameObject;
		sprMAX = this.transform.Find("roleInfo/skill/MAX").gameObject;
		sprClose = this.transform.Find("roleInfo/skill/Close").gameObject;
		talentsDic=new Dictionary<GameObject, StorageTalentModelData>();
		particleObj = this.transform.Find("roleInfo/skill/items/ef_qianghua").gameObject;
		particles = this.transform.Find("roleInfo/skill/items/ef_qianghua").GetComponentsInChildren<ParticleSystem>();
		UIEventListener.Get(btnShowSkill).onClick = ShowRoleSkill;
		UIEventListener.Get(btnLevelUp).onClick = UpCurTalent;
		// Both buttons share UpCurTalent, which tells them apart by GameObject name.
		UIEventListener.Get(btnRMBUpMax).onClick = UpCurTalent;
		// Called here so its setup is done before InitComp can lead to SetCurData.
		talentEffects.Awake();
		InitComp();
	}
	
	
	
	void Start()
	{
		base.Start();
		uitop.Awake();
		uitop.SetReturn(Return);
	}
	
	void OnEnable()
	{
		// The handler is attached only while the screen is enabled; OnDisable removes the same
		// handler.
		Messenger.AddListener<int,bool>("MSG_BUY_CALLBACK",OnBuyCallBack);
	}

	void OnDisable()
	{
		if (this.roleIntro != null)
		{
			Timer.Instance.Remove(this.roleIntro);
		}
		Messenger.RemoveListener<int,bool>("MSG_BUY_CALLBACK",OnBuyCallBack);
	}

	private Dictionary<GameObject, StorageTalentModelData> talentsDic;
	private TalentItem curItem;
	private GameObject particleObj;
	private ParticleSystem[] particles;

	private GameObject redDot;
	/// <summary>
	/// For the max skill goods, it replays the upgrade effect and raises the toggled slot straight
	/// to its cap: 20 for skill1, 10 for skill2 and 5 for skill3, the same caps RefreshCurTalent
	/// checks. For goods ids 1, 8, 47 or 68, it reloads role talent data and rebuilds the list. A
	/// failed purchase changes nothing.
	/// </summary>
	private void OnBuyCallBack(int goodsId,bool result)
	{
		if(result)
		{
			if (goodsId == GameGoodsID.MaxSkill)
			{
				for (int j = 0; j < particles.Length; j++) 
				{
					// Stop before Play restarts each effect even if it is still playing.
					particles[j].Stop();
					particles[j].Play();
				}
				SoundMgr.Instance.PlayClip("UI_levelup_wpn");
				for (int i = 0; i < curTalents.Length; i++) 
				{
					if (curTalents[i].GetComponent<UIToggle>().value) 
					{
						switch (curTalents[i].name)
						{
						case "skill1":
							RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 20, curItem.mid);
							break;
						case "skill2":
							RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 10, curItem.mid);
							break;
						case "skill3":
							RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 5, curItem.mid);
							break;
						}
						RefreshCurTalent(curTalents[i]);
						curTalentsLevel[i].text = new StringBuilder().Append("Lv.").Append(talentsDic[curTalents[i]].level).ToString();
						break;
					}
				}
			}
			else if(goodsId==1
			        || goodsId==8
			        || goodsId==47
			        || goodsId==68)
			{
				RoleTalentMgr.Instance.RefreshRole();
				OnToggleType();
			}
		}
	}

	private void Return()
	{
		UIRoleMgr.Instance.CloseRole();
	}

	/// <summary>
	/// Caches the list and description widgets, creates the preview UIPlayer from the player data
	/// with the equipped regular gun model, and hooks drag and click on the container. OnToggleType
	/// runs last, because the selection it triggers uses all of these.
	/// </summary>
	private void InitComp()
	{
		itemList = new List<UIToggle>();
		uitop = transform.Find("Top").GetComponent<UITop>();
		itemGrid = transform.Find("down_scrollview/down_grid").GetComponent<UIGrid>();
		
		itemToggle = transform.Find("down_scrollview/down_grid/type_item").GetComponent<UIToggle>();
		
		desDownAnim = transform.Find("describe1").GetComponent<Animation>();
		desUpAnim = transform.Find("describe2").GetComponent<Animation>();
		showDescribe = this.transform.Find("describe1/content").GetComponent<UILabel>();
		curHP = this.transform.Find("describe2/title").GetComponent<UILabel>();
		curDefence = this.transform.Find("describe2/title2").GetComponent<UILabel>();
		dragPlayer = transform.Find("container").gameObject;
		heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
		curPlayer = new UIPlayer();
		PlayerDataComp player = DataCenter.Instance.GetPlayerDataComp();
		curPlayer.Initialize(player.GetConfigID(), heroParent, player, 500);
		curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);
		UIEventListener.Get(dragPlayer).onDrag = DragPlayer;
		UIEventListener.Get(dragPlayer).onClick = ClickPlayer;
		OnToggleType();
	}

	/// <summary>
	/// Ignores go, so callers pass null. The first call creates a timer that plays the hide
	/// animations; later calls reset that timer with the same arguments instead of adding a second
	/// one.
	/// </summary>
	private void ClickPlayer(GameObject go)
	{
		// selectPlayer must already be set; OnClickShow sets it before its own calls.
		showDescribe.text = selectPlayer.GetPlayerConfigAttr().heroDescribe;
		curHP.text = "血量:" + selectPlayer.GetCurHP();
		curDefence.text = "防御力:" + selectPlayer.GetCurDefense();
		desDownAnim.Play("ef_wuqijieshao_x");
		desUpAnim.Play("renwu");
		if (this.roleIntro == null)
		{
			this.roleIntro = Timer.Instance.Add(5, 1, () =>
			{
				desDownAnim.Play("ef_wuqijieshao_shou_x");
				desUpAnim.Play("renwu_shou");
			});
		}
		else
		{
			Timer.Instance.Reset(this.roleIntro, 5, 1);
		}
	}

	private void DragPlayer(GameObject go, Vector2 delta)
	{
		// Horizontal drag spins the model about the vertical axis; a drag of 10 to the right turns
		// it by -10 degrees.
		heroParent.transform.Rotate(0, -delta.x, 0);
	}
	
	/// <summary>
	/// The button sits under the role toggle, whose name is the role id. The handler selects that
	/// role, shows its description, then opens the purchase for its goods id.
	/// </summary>
	private void OnBuyRole(GameObject go)
	{
		int roleID = int.Parse(go.transform.parent.name);
		selectGo = go.transform.parent.gameObject;
		if (selectPlayer.GetPlayerConfigAttr().id != roleID)
		{
			selectPlayer = RoleMgr.Instance.GetRole(roleID);
		}
		ClickPlayer(null);
		BuyMgr.Instance.Push(selectPlayer.GetPlayerConfigAttr().goods_id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.roleWindow));
	}

	/// <summary>
	/// CompareRoles runs only for two or more roles. Only the first build asks for a grid
	/// reposition; later calls fetch each role again by its recorded id and keep the scroll
	/// position.
	/// </summary>
	public void OnToggleType()
	{
		if(needSorted)
		{
			needSorted=false;
			needRepos=true;
			roles = RoleMgr.Instance.GetAllRole();
			if(roles.Count>=2)
			{
				roles=UIBagCommonMgr.CompareRoles(roles);
			}
			for(int i=0;i<roles.Count;i++)
			{
				roleSorted.Add(roles[i].GetPlayerConfigAttr().id);
			}
		}
		else
		{
			roles.Clear();
			//创建顺序就是以前保存的顺序
			needRepos=false;
			for (int i = 0; i < roleSorted.Count; i++) 
			{
				roles.Add(RoleMgr.Instance.GetRole(roleSorted[i]));
			}
		}
		CreateDownItems(roles.Count);
			
	}
	
	/// <summary>
	/// Reuses toggles across calls by cloning the template only for the shortfall. With 6 roles and
	/// 4 toggles, add is 2; a negative add creates none, and toggles past count are hidden. Each
	/// toggle is renamed to its role id, which every handler parses back.
	/// </summary>
	private void CreateDownItems(int count)
	{
		int i;
		int add = count - itemList.Count;
		for(i = 0; i < add; i ++)
		{
			UIToggle toggle = NGUITools.AddChild(itemGrid.gameObject,itemToggle.gameObject).GetComponent<UIToggle>();
			itemList.Add(toggle);
			UIHelper.AddClickCallbackSelf(toggle.transform,OnClickShow);
			// Handlers are attached only when a toggle is created, so reused toggles keep theirs.
			UIHelper.AddClickCallbackSelf(toggle.transform.Find("btn_dress"),OnClickDress);
			UIHelper.AddClickCallbackSelf(toggle.transform.Find("btnBuy"),OnBuyRole);
		}
		for(i = 0; i < count; i ++)
		{
			// Dress is hidden first and shown again only for owned roles that are not equipped;
			// undress shows for the equipped role and buy for unowned ones.
			itemList[i].transform.Find("btn_dress").gameObject.SetActive(false);
			itemList[i].name=roles[i].GetPlayerConfigAttr().id.ToString();
			itemList[i].transform.Find("lbl_name").GetComponent<UILabel>().text = roles[i].GetPlayerConfigAttr().heroName;
			itemList[i].transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(roles[i].GetPlayerConfigAttr().id));
			itemList[i].transform.Find("roleInfo/maxFight").GetComponent<UILabel>().text = "最高战斗力:"+roles[i].GetMaxCombat().ToString();
			itemList[i].transform.Find("roleInfo/maxHP").GetComponent<UILabel>().text = "最高生命值:" + roles[i].GetMaxHP().ToString();
			itemList[i].transform.Find("roleInfo/maxDefense").GetComponent<UILabel>().text = "最高防御力:" + roles[i].GetMaxDefense().ToString();
			bool have = RoleMgr.Instance.HaveRole(roles[i].GetPlayerConfigAttr().id);
			bool isEquip=RoleMgr.Instance.isEquipRole(roles[i].GetPlayerConfigAttr().id);
			itemList[i].transform.Find("btn_undress").gameObject.SetActive(isEquip);
			itemList[i].transform.Find("btnBuy").gameObject.SetActive(!have);
			if(have)
			{
				itemList[i].transform.Find("btn_dress").gameObject.SetActive(!isEquip);
			}
			else
			{
				// Goods data is looked up only for unowned roles, to price their buy button.
				Goods goods=BuyMgr.Instance.GetGoodsData(roles[i].GetPlayerConfigAttr().goods_id);
				itemList[i].transform.Find("btnBuy/lblNum").GetComponent<UILabel>().text=new StringBuilder().Append(goods.price).Append("元购买").ToString();
			}
			UIHelper.SetTexture(itemList[i].transform.Find("txt_icon").GetComponent<UITexture>(), roles[i].GetPlayerConfigAttr().pic);
			UIHelper.SetTexture(itemList[i].GetComponent<UITexture>(),roles[i].GetPlayerConfigAttr().pic_dikuang,false);
			itemList[i].transform.Find("lbl_fight").GetComponent<UILabel>().text = roles[i].GetCombat().ToString();
			itemList[i].gameObject.SetActive(true);
			// Every toggle is unchecked here; OnClickShow checks the selected one afterwards.
			itemList[i].Set(false);
		}
		for(i = count; i < itemList.Count; i ++)
		{
			itemList[i].gameObject.SetActive(false);
		}
		if(needRepos)
		{
			itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			itemGrid.Reposition();
		}
		firstShowclick=false;
		// While a preselection is pending, UIRoleMgr.TurnSelectItem picks the item instead.
		// Otherwise the previous selection is shown again, or the first toggle if none exists yet.
		if(UIRoleMgr.Instance.NeedSelect==UIRoleMgr.RoleNeedSelect.none)
		{
			if(selectGo==null)
			{
				selectGo=itemList[0].gameObject;
			}
			OnClickShow(selectGo);
		}
	}

	/// <summary>
	/// Swaps the model and selectPlayer only for a different role name and refreshes the
	/// description when the selection changes or on the first call. It then checks the toggle and
	/// rebuilds the skill panel for selectGo.
	/// </summary>
	public void OnClickShow(GameObject obj)
	{
		if(!firstShowclick)
		{
			firstShowclick=true;
		}
		else
		{
			SoundMgr.Instance.PlayClip("Click");
		}
		int roleID=int.Parse(obj.name);
		PlayerDataComp player=RoleMgr.Instance.GetRole(roleID);
		if(playerName!=obj.name)
		{
			playerName=obj.name;
			ChangeModel(player);
			selectPlayer=player;
		}
		if(onlyOnce)
		{
			onlyOnce=false;
			ClickPlayer(null);
		}
		if(selectGo!=obj)
		{
			selectGo=obj;
			ClickPlayer(null);
		}
		obj.GetComponent<UIToggle>().Set(true);
		ShowRoleSkill(btnShowSkill);
	}

	/// <summary>
	/// Equips the role, updates the top bar combat value and rebuilds the list so the dress and
	/// undress buttons change.
	/// </summary>
	void OnClickDress(GameObject obj)
	{
		int roleID=int.Parse(obj.transform.parent.name);
		selectGo=obj.transform.parent.gameObject;
		if(selectPlayer.GetPlayerConfigAttr().id!=roleID)
		{
			selectPlayer=RoleMgr.Instance.GetRole(roleID);
		}
		ClickPlayer(null);
		RoleMgr.Instance.UseRole(roleID);
		uitop.RefreshCombat();
		OnToggleType();
		// Reloads the model here, because the OnClickShow that the rebuild triggers skips the swap
		// when the role name is unchanged.
		ChangeModel(RoleMgr.Instance.GetRole(roleID));
	}

	private void ChangeModel(PlayerDataComp playerData)
	{
		curPlayer.ChangePlayer(playerData.GetConfigID(), heroParent.transform, playerData, 500);
	}

	/// <summary>
	/// Set by OnToggleType: true only for the first, sorted build.
	/// </summary>
	private bool needRepos;

	#region 角色技能显示
#region 成员变量
	private GameObject btnShowSkill;
	private UITexture curTalentTxt;
	private UILabel curTalentName;
	private UILabel curTalentLevel;
	private GameObject[] curTalents;
	private UITexture[] curTalentsTxt;
	private GameObject[] curTalentsBlack;
	private UILabel[] curTalentsLevel;
	private UILabel skillPoints;
	private GameObject btnLevelUp;
	private GameObject btnRMBUpMax;
	private GameObject sprMAX;
	private GameObject sprClose;
	private UIRoleSkillEffect talentEffects;

	public int clickUpToggle = 0;
#endregion
	/// <summary>
	/// Fills the slots from the selected role's talents and expects at most three, since it indexes
	/// arrays of three. A level of 0 means locked: the slot uses level 1 art, is darkened and shows
	/// its unlock level. Slot 1 is then shown in detail.
	/// </summary>
	private void ShowRoleSkill(GameObject go)
	{
		if (go.GetComponent<UIToggle>().value == false)
		{
			go.GetComponent<UIToggle>().Set(true);
		}
		int roleID = int.Parse(selectGo.name);
		List<StorageTalentModelData> roleTalents = RoleTalentMgr.Instance.GetRoleTalents(roleID);
		for(int i = 0; i < roleTalents.Count; i ++)
		{
			int level = 1;
			if (roleTalents[i].level != 0)
			{
				level = roleTalents[i].level;
			}
			TalentItem talentCA = RoleTalentMgr.QueryEquipConfig(roleTalents[i].mid, level);
			UIHelper.SetTexture(curTalentsTxt[i], talentCA.pic, false);
			if (roleTalents[i].level == 0)
			{
				curTalentsBlack[i].SetActive(true);
				curTalentsLevel[i].text = new StringBuilder().Append(talentCA.unlockLv).Append("级解锁").ToString();
			}
			else
			{
				curTalentsBlack[i].SetActive(false);
				curTalentsLevel[i].text = new StringBuilder().Append("Lv.").Append(roleTalents[i].level).ToString();
			}
			
			// Add would fail on a key that exists, so the three entries are added on the first
			// fill and replaced by key after that.
			if (talentsDic.Count != 3)
			{
				talentsDic.Add(curTalents[i], roleTalents[i]);
			}
			else
			{
				talentsDic[curTalents[i]] = roleTalents[i];
			}
		}
		RefreshCurTalent(curTalents[0]);
	}
	
	/// <summary>
	/// The RMB button opens the max skill purchase, and its result arrives in OnBuyCallBack. The
	/// level button needs curItem.spcost of item 4001 and curItem.upcost gold. With both, it spends
	/// them and raises the talent one level; with only the item, it opens a gold purchase;
	/// otherwise it offers the diamond exchange in CostDiamond.
	/// </summary>
	private void UpCurTalent(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		if (string.Equals(go.name, btnRMBUpMax.name))
		{
			BuyMgr.Instance.Push(GameGoodsID.MaxSkill,SdkSys.GetSDKPosition(SdkSys.SDKPosition.roleWindow));
			selectGo.transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(int.Parse(selectGo.name)));
		}
		else
		{
			// Counted on every press of the level button, whether or not the upgrade goes through.
			GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.RoleSkillTimes, 1);
			if (ItemMgr.Instance.CanCostItem(4001,curItem.spcost) && CurrencyMgr.Instance.CanCostGold(curItem.upcost))
			{
				ItemMgr.Instance.UseItem(4001,curItem.spcost);
				CurrencyMgr.Instance.UseGold(curItem.upcost);
				// The target is curItem.level + 1, so a level 3 talent becomes 4; curItem was set
				// by RefreshCurTalent for the toggled slot.
				RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), curItem.level + 1, curItem.mid);
				for (int i = 0; i < particles.Length; i++) 
				{
					particles[i].Stop();
					particles[i].Play();
				}
				SoundMgr.Instance.PlayClip("UI_levelup_wpn");
				selectGo.transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(int.Parse(selectGo.name)));
				for (int i = 0; i < curTalents.Length; i++) 
				{
					if (curTalents[i].GetComponent<UIToggle>().value)
					{
						RefreshCurTalent(curTalents[i]);
						curTalentsLevel[i].text = new StringBuilder().Append("Lv.").Append(talentsDic[curTalents[i]].level).ToString();
						break;
					}
				}
			}
			else if(ItemMgr.Instance.CanCostItem(4001,curItem.spcost))
			{
				BuyMgr.Instance.Buy(GameGoodsID.Gold29, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
			}
			else
			{
				UIBuyConfirmMgr.Instance.LoadUI("是否消耗200钻石购买5个技能点");
				UIBuyConfirmMgr.Instance.OnClickCall= CostDiamond;
			}
		}
	}

	/// <summary>
	/// Confirm callback for the diamond offer. With 200 diamonds, it trades them for 5 of item 4001
	/// and refreshes the toggled slot so that the count and cost checks update. Otherwise it opens
	/// the diamond purchase. The dialog closes either way.
	/// </summary>
	private void CostDiamond(GameObject go)
	{
		if(CurrencyMgr.Instance.CanCostDiamond(200))
		{
			CurrencyMgr.Instance.UseDiamond(200);
			ItemMgr.Instance.AddItem(4001,5);
			for (int i = 0; i < curTalents.Length; i++) 
			{
				if (curTalents[i].GetComponent<UIToggle>().value)
				{
					RefreshCurTalent(curTalents[i]);
					break;
				}
			}
		}
		else
		{
			SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID(),0);
		}
		UIBuyConfirmMgr.Instance.CloseSelf();
	}

	
	/// <summary>
	/// Shows a slot's detail from its talentsDic entry and sets curItem, which UpCurTalent spends
	/// against. A locked slot shows the level 1 config with every upgrade control hidden. Unlocked
	/// slots are capped by name: skill1 at 20, skill2 at 10, any other at 5. At the cap only MAX
	/// shows, so skill2 at level 10 shows MAX. Below the cap, the cost, both buttons and a red dot
	/// appear when item and gold suffice.
	/// </summary>
	private void RefreshCurTalent(GameObject go)
	{
		if (go.GetComponent<UIToggle>().value == false)
		{
			go.GetComponent<UIToggle>().Set(true);
		}
		// Moves the upgrade effect onto this slot so that the next replay plays there.
		particleObj.transform.position = go.transform.position;
		if (talentsDic[go].level == 0)
		{
			curItem = RoleTalentMgr.QueryEquipConfig(talentsDic[go].mid, 1);
			curTalentLevel.text = "Lv.1";
			sprClose.SetActive(true);
			talentEffects.curSkillCost.SetActive(false);
			btnLevelUp.SetActive(false);
			btnRMBUpMax.SetActive(false);
			sprMAX.SetActive(false);
		}
		else 
		{
			sprClose.SetActive(false);
			curItem = RoleTalentMgr.QueryEquipConfig(talentsDic[go].mid, talentsDic[go].level);
			int talentCount = 0;
			if (string.Equals(go.name, "skill1"))
			{
				talentCount = 20;
			}
			else if (string.Equals(go.name, "skill2"))
				
			{
				talentCount = 10;
			}
			else
			{
				talentCount = 5;
			}
			if (talentsDic[go].level == talentCount)
			{
				talentEffects.curSkillCost.SetActive(false);
				btnLevelUp.SetActive(false);
				btnRMBUpMax.SetActive(false);
				sprMAX.SetActive(true);
			}
			else
			{
				talentEffects.curSkillCost.SetActive(true);
				btnRMBUpMax.SetActive(true);
				sprMAX .SetActive(false);
				btnLevelUp.SetActive(true);
				redDot.SetActive(ItemMgr.Instance.CanCostItem(4001,curItem.spcost) && CurrencyMgr.Instance.CanCostGold(curItem.upcost));
			}
			curTalentLevel.text = new StringBuilder().Append("Lv.").Append(talentsDic[go].level).ToString();
			
		}
		talentEffects.SetCurData(talentsDic[go], go.name);
		UIHelper.SetTexture(curTalentTxt, curItem.pic, false);
		curTalentName.text = curItem.des;
		skillPoints.text = new StringBuilder().Append("技能点：").Append(ItemMgr.Instance.GetItemNum(4001)).Append("点").ToString();
	}
	#endregion 
}
