/*
 * Shows a hero model holding a gun inside a UI. The hero prefab is named in HeroDB by config id,
 * placed at the parent's origin and scaled uniformly, and the gun is placed under the hero. The
 * last gun name is remembered, so replacing the hero destroys the old model and re-creates the gun
 * on the new one.
 */
using UnityEngine;

/// <summary>
/// 界面里的角色模型：在给定的父节点下显示英雄的模型和他手里的枪，模型名来自英雄表和武器表
/// （Resources/Model/Hero/、Resources/Model/Weapon/下的预制体）。
/// </summary>
public class UIPlayer
{
    private GameObject playerModel;
    private GameObject gunModel;
    private string gunName;

    /// <summary>
    /// 第一次显示英雄configId的模型，scale为模型在界面里的缩放。
    /// </summary>
    public void Initialize(int configId, GameObject parent, PlayerDataComp data, int scale)
    {
        ChangePlayer(configId, parent.transform, data, scale);
    }

    /// <summary>
    /// 换成英雄configId的模型，手里拿着原来的枪。
    /// </summary>
    public void ChangePlayer(int configId, Transform parent, PlayerDataComp data, int scale)
    {
        if (playerModel != null)
        {
            Object.Destroy(playerModel);
        }
        playerModel = LoadModel("Model/Hero/" + DataCenter.Instance.HeroDB[configId].heroModel, parent);
        // A scale of 2 gives a localScale of (2, 2, 2).
        playerModel.transform.localScale = Vector3.one * scale;
        if (gunName != null)
        {
            ChangeGun(gunName);
        }
    }

    /// <summary>
    /// 换枪：枪的模型挂在英雄模型下。
    /// </summary>
    public void ChangeGun(string weaponModel)
    {
        gunName = weaponModel;
        if (gunModel != null)
        {
            Object.Destroy(gunModel);
        }
        // A hero must be shown first: before any ChangePlayer call, playerModel is null and this
        // line throws.
        gunModel = LoadModel("Model/Weapon/" + weaponModel, playerModel.transform);
    }

    private static GameObject LoadModel(string path, Transform parent)
    {
        GameObject model = (GameObject)Object.Instantiate(Resources.Load<GameObject>(path), parent);
        model.transform.localPosition = Vector3.zero;
        return model;
    }
}
