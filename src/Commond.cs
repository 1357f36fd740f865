/*
 * Lazily created singleton holding the game's Model, its UIManager and an AudioSourceMagager on an
 * object kept across scene loads, plus object pools keyed by object name. A Get call takes the
 * last pooled object of that name and activates it, or instantiates Resources/Prefabs/<name> and
 * gives it that name. A Push call deactivates an object and stores it under its current name, so
 * an object must keep its fetched name to return to the same pool. UIFactory pools live in a
 * per-type dictionary, while GetGameObjectResource and the one-argument push share a separate
 * default pool.
 */
using System.Collections.Generic;
using UnityEngine;

public enum FactoryType
{
    UIFactory,
}

/// <summary>
/// 全局单例：数据模型、音效管理、UIManager，以及按名字缓存的对象池。
/// </summary>
public class Commond
{
    private static Commond instance;
    public static Commond Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Commond();
            }
            return instance;
        }
    }

    public Model model;
    public AudioSourceMagager audioSourceMagager;
    public UIManager uiManager;

    private Dictionary<FactoryType, Dictionary<string, List<GameObject>>> factories = new Dictionary<FactoryType, Dictionary<string, List<GameObject>>>();
    private Dictionary<string, List<GameObject>> defaultFactory = new Dictionary<string, List<GameObject>>();

    private Commond()
    {
        model = new Model();
        uiManager = new UIManager();
        GameObject audioObject = new GameObject("AudioSourceMagager");
        Object.DontDestroyOnLoad(audioObject);
        audioSourceMagager = audioObject.AddComponent<AudioSourceMagager>();
    }

    private Dictionary<string, List<GameObject>> GetFactory(FactoryType type)
    {
        if (!factories.ContainsKey(type))
        {
            factories.Add(type, new Dictionary<string, List<GameObject>>());
        }
        return factories[type];
    }

    //从对象池取出，没有则从Resources/Prefabs加载
    private GameObject GetFromFactory(Dictionary<string, List<GameObject>> factory, string name)
    {
        List<GameObject> pool;
        if (factory.TryGetValue(name, out pool))
        {
            //场景卸载时被销毁的对象不再取出
            pool.RemoveAll(item => item == null);
            if (pool.Count > 0)
            {
                // Last in, first out: the most recently pushed object is reused first.
                GameObject item = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                item.SetActive(true);
                return item;
            }
        }
        GameObject newItem = Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + name));
        // Renamed from Unity's "(Clone)" name so PushToFactory files it under the key it was
        // requested by.
        newItem.name = name;
        return newItem;
    }

    private void PushToFactory(Dictionary<string, List<GameObject>> factory, GameObject obj, bool isRemoveParent)
    {
        if (!factory.ContainsKey(obj.name))
        {
            factory.Add(obj.name, new List<GameObject>());
        }
        obj.SetActive(false);
        if (isRemoveParent)
        {
            // With isRemoveParent the object moves to the scene root. Otherwise it stays hidden
            // under its old parent and is destroyed along with it, which is why GetFromFactory
            // drops null entries.
            obj.transform.SetParent(null);
        }
        // Pushing the same object twice keeps one entry, so it cannot be handed out twice.
        if (!factory[obj.name].Contains(obj))
        {
            factory[obj.name].Add(obj);
        }
    }

    public GameObject GetUIResource(FactoryType type, string name)
    {
        return GetFromFactory(GetFactory(type), name);
    }

    public GameObject GetGameObjectResourceAndSetParent(FactoryType type, string name, Transform parent)
    {
        GameObject obj = GetUIResource(type, name);
        // worldPositionStays false keeps the prefab's local layout under the new parent.
        obj.transform.SetParent(parent, false);
        return obj;
    }

    public GameObject GetGameObjectResource(string name)
    {
        return GetFromFactory(defaultFactory, name);
    }

    public void PushGameObjectToFactory(FactoryType type, GameObject obj, bool isRemoveParent)
    {
        PushToFactory(GetFactory(type), obj, isRemoveParent);
    }

    public void PushGameObjectToFactory(GameObject obj)
    {
        PushToFactory(defaultFactory, obj, false);
    }
}
