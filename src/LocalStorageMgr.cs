/*
 * Caches one storage model per key, so every manager asking for the same key shares one instance.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 本地存储：每个GoodsFactory.Types键一个存储模型，保存在PlayerPrefs里。
/// </summary>
public class LocalStorageMgr
{
    static LocalStorageMgr instance;
    public static LocalStorageMgr Instance { get { return instance; } }

    Dictionary<GoodsFactory.Types, StorageModel> models = new Dictionary<GoodsFactory.Types, StorageModel>();

    public LocalStorageMgr()
    {
        instance = this;
    }

    public T GetLocalData<T>(GoodsFactory.Types type) where T : StorageModel, new()
    {
        StorageModel model;
        // The first call creates the model and loads it under the enum name, such as "TFire_Gun".
        // Later calls must ask for the same type, or the cast fails.
        if (!models.TryGetValue(type, out model))
        {
            model = new T();
            model.Load(type.ToString());
            models.Add(type, model);
        }
        return (T)model;
    }
}
