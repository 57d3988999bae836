/*
 * A lazily created singleton that opens the role screen once, keeps its UIRole after loading and
 * closes it back to the main UI. A pending RoleNeedSelect makes UIRole skip its default selection
 * until TurnSelectItem rebuilds the list and clicks the requested role.
 */
using System;
using UnityEngine;
public class UIRoleMgr
{
	private static UIRoleMgr instance=null;
	public static UIRoleMgr Instance
	{
		get
		{
			if(null==instance)
			{
				instance=new UIRoleMgr();
			}
			return instance;
		}
	}
	private UIRole role = null;
	private System.Action OnLoadFinish=null;
	private bool isExist=false;
	public RoleNeedSelect NeedSelect=RoleNeedSelect.none;
	/// <summary>
	/// The callback is replaced even while the screen is open, but NeedSelect and the load happen
	/// only when isExist is false.
	/// </summary>
	public void LoadUI(System.Action finish,RoleNeedSelect needSelect=RoleNeedSelect.none)
	{
		OnLoadFinish=finish;
		if(isExist)
		{
			return;
		}
		isExist = true;
		NeedSelect=needSelect;
		UIManager.Instance.LoadUI("UI/Prefab/Role", OnLoadRole);
	}

	private void OnLoadRole(UIBase obj)
	{
		SdkSys.Instance.RequestSdkData();
		role = obj as UIRole;
		if (OnLoadFinish != null)
		{
			OnLoadFinish();
		}
		SdkSys.Instance.RequestPush("rolePush", LevelPatternMgr.Instance.GetNormalLevelID());
		Messenger.Broadcast<string>("MSG_LOAD_ROLE_FINISH", "MSG_LOAD_ROLE_FINISH");
	}

	public void CloseRole()
	{
		if (role != null)
		{
			role.Close(20);
			role = null;
		}
		isExist = false;
		HallSys.Instance.ShowMainUI(true);
	}

	/// <summary>
	/// Acts only after loading with a pending selection, and clears that selection even when no
	/// item is named roleID.
	/// </summary>
	public void TurnSelectItem(int roleID)
	{
		if(role!=null)
		{
			if(NeedSelect!=RoleNeedSelect.none)
			{
				role.OnToggleType();
				Transform item=role.transform.Find("down_scrollview/down_grid/"+roleID);
				if(item!=null)
				{
					role.OnClickShow(item.gameObject);
				}
				NeedSelect=RoleNeedSelect.none;
			}
		}
	}
	public enum RoleNeedSelect
	{
		none=0,
		talent=1,
	}
}
