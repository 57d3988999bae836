/*
 * Keeps guide progress in local storage: a step number and counters for actions such as buying,
 * strengthening or switching guns, each keyed by the int value of a GuideRecordSaveTypes member. A
 * lazily created singleton loads one StorageGuideDataModel through LocalStorageMgr, and every
 * setter and getter reads or writes that one model. The add methods share one read-add-write
 * pattern, and the getters return 0 when a key has no record. CheckParam and CheckCondition let
 * guide data gate a step on a counter given as a text name plus a limit.
 */
using UnityEngine;
using System;

public class GuideRecordMgr  {
 
	private StorageGuideDataModel guideDataModel;
	private static GuideRecordMgr m_Instance;
	public static GuideRecordMgr Instance {
		get{
			if(m_Instance == null)
			{
				m_Instance = new GuideRecordMgr();
				// Init must run before any record method, since all of them dereference
				// guideDataModel.
				m_Instance.Init ();
			}
			return m_Instance;
		}
	}

	public void Init(){

		// All records live under the TFire_GuideData storage type; calling Init again replaces the
		// model with whatever LocalStorageMgr returns at that time.
		guideDataModel = LocalStorageMgr.Instance.GetLocalData<StorageGuideDataModel> (GoodsFactory.Types.TFire_GuideData);
	}

	/// <summary>
	/// 设置引导步骤
	/// </summary>
	/// <param name="step">Step.</param>
	public void SetGuideStep(int step){

		// The step is stored as a plain value under GUIDE_Step, not added to what was there.
		guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_Step,step);

	}

   /// <summary>
   /// 添加子步骤记录
   /// </summary>
   /// <param name="type">Type.</param>
   public void AddGuideRecordByType(GuideRecordSaveTypes type, int times) {

       // With no record yet, times itself becomes the stored count; otherwise the stored value
       // plus times is written back. Example: stored 3 and times 2 gives 5, while a first call
       // with times 2 stores 2.
       StorageGuideData record = guideDataModel.GetLocalData((int)type);
       if (record == null) {
           guideDataModel.AddLocalData((int)type, times);
           return;
       }
       int count = record.Value;
       count += times;

       // AddLocalData is given the new total, not the increment, so the same call serves as the
       // write for both a first and a later record.
       guideDataModel.AddLocalData((int)type, count);
   }

	/// <summary>
	/// 添加购买枪次数
	/// </summary>
	public void AddBuyGunTimes(int times){
	
		// Same read-add-write as AddGuideRecordByType, fixed to GUIDE_BuyGun; the add methods
		// below repeat it for their own keys.
		StorageGuideData record = guideDataModel.GetLocalData ((int)GuideRecordSaveTypes.GUIDE_BuyGun);
		if (record == null) {
			guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_BuyGun,times);
			return;
		}
		int count = record.Value;
		count += times;

		guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_BuyGun,count);

	}

	/// <summary>
	/// 添加强化枪次数
	/// </summary>
	public void AddStrengthTimes(int times){
		
		StorageGuideData record = guideDataModel.GetLocalData ((int)GuideRecordSaveTypes.GUIDE_STRENGTH);
		if (record == null) {
			guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_STRENGTH,times);
			return;
		}
		int count = record.Value;
		count += times;

		guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_STRENGTH,count);

	}


	/// <summary>
	/// 添加切换枪次数
	/// </summary>
	public void AddChangeGunTimes(int times){
		
		StorageGuideData record = guideDataModel.GetLocalData ((int)GuideRecordSaveTypes.GUIDE_ChangGun);
		if (record == null) {
			guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_ChangGun,times);
			return;
		}
		int count = record.Value;
		count += times;

		guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_ChangGun,count);

	}

	/// <summary>
	/// 添加提升枪次数
	/// </summary>
	public void AddRisingGunTimes(int times){
		
		StorageGuideData record = guideDataModel.GetLocalData ((int)GuideRecordSaveTypes.GUIDE_RisingGun);
		if (record == null) {
			guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_RisingGun,times);
			return;
		}
		int count = record.Value;
		count += times;

		guideDataModel.AddLocalData ((int)GuideRecordSaveTypes.GUIDE_RisingGun,count);

	}

    /// <summary>
    /// 添加医疗弹次数
    /// </summary>
    public void AddChangeClipTimes(int times) {

        StorageGuideData record = guideDataModel.GetLocalData((int)GuideRecordSaveTypes.GUIDE_ChangClicp);
        if (record == null) {
            guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_ChangClicp, times);
            return;
        }
        int count = record.Value;
        count += times;

        guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_ChangClicp, count);

    }

    /// <summary>
    /// 添加使用医疗包次数
    /// </summary>
    public void AddUserMedicalKitTimes(int times) {

        StorageGuideData record = guideDataModel.GetLocalData((int)GuideRecordSaveTypes.GUIDE_UseMedicalKit);
        if (record == null) {
            guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_UseMedicalKit, times);
            return;
        }
        int count = record.Value;
        count += times;

        guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_UseMedicalKit, count);

    }

    /// <summary>
    /// 添加触发汽车次数
    /// </summary>
    public void AddTriggerVehiclerTimes(int times) {

        StorageGuideData record = guideDataModel.GetLocalData((int)GuideRecordSaveTypes.GUIDE_TrriggerVehicler);
        if (record == null) {
            guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_TrriggerVehicler, times);
            return;
        }
        int count = record.Value;
        count += times;

        guideDataModel.AddLocalData((int)GuideRecordSaveTypes.GUIDE_TrriggerVehicler, count);

    }



    /// <summary>
    /// 获取引导步骤
    /// </summary>
    /// <returns>The guide step.</returns>
    public int getGuideStep(){

		// A missing record reads as step 0, the same default the two counter getters below use.
		StorageGuideData record = guideDataModel.GetLocalData ((int)GuideRecordSaveTypes.GUIDE_Step);
		if (record != null) {
			return record.Value;
		}
		return 0;
	}

    /// <summary>
    /// 获取触发汽车次数
    /// </summary>
    /// <returns></returns>
    public int getTriggerVehiclerTimes() {

        StorageGuideData record = guideDataModel.GetLocalData((int)GuideRecordSaveTypes.GUIDE_TrriggerVehicler);
        if (record != null) {
            return record.Value;
        }
        return 0;
    }


    /// <summary>
    /// 获取使用医疗包次数
    /// </summary>
    /// <returns></returns>
    public int getTriggerMedicalKitTimes() {

        StorageGuideData record = guideDataModel.GetLocalData((int)GuideRecordSaveTypes.GUIDE_UseMedicalKit);
        if (record != null) {
            return record.Value;
        }
        return 0;
    }


    /// <summary>
    /// 检查记录时的条件
    /// </summary>
    /// <returns><c>true</c>, if condition was checked, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    /// <param name="min">Minimum.</param>
    public bool CheckCondition(string name,int min){
	
		// The name must match a GuideRecordSaveTypes member exactly, since Enum.Parse is
		// case-sensitive in this overload and throws an ArgumentException on an unknown name.
		GuideRecordSaveTypes type = (GuideRecordSaveTypes)Enum.Parse (typeof(GuideRecordSaveTypes), name);
		
		StorageGuideData record = guideDataModel.GetLocalData ((int)type);
		if (record != null) {		
			// True means the condition holds: no record, or a stored value of at most min.
			// Example: min 2 with stored 2 gives true, while stored 3 gives false.
			if (record.Value > min) {				
				return false;
			}
		}
		
		return true;
	}

    /// <summary>
    /// 检查指引框中记录条件参数
    /// </summary>
    /// <returns><c>true</c>, if parameter was checked, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    public bool CheckParam(string name) {

        // A null or empty parameter means the step has no counter condition and always passes.
        if (name == null || name.Equals(string.Empty)) {

            return true;
        }

        // The type name holds '_' itself, so the count follows the last one.
        int split = name.LastIndexOf('_');

        // Example: GUIDE_BuyGun_1 becomes CheckCondition("GUIDE_BuyGun", 1); the text after the
        // last underscore must parse as an int.
        return CheckCondition(name.Substring(0, split),int.Parse(name.Substring(split + 1)));
    }
}
