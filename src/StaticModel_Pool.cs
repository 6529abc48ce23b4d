using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fixed number of instances of one prefab, made up front and handed out and back instead of being
/// created and destroyed.
/// </summary>
public class StaticModel_Pool {

    public List<StaticModel_PoolItem> items = new List<StaticModel_PoolItem> ();

    public int itemsMax { get { return items.Count; } }
    public int itemsUsed { get { return items.FindAll (x => x.inUse).Count; } }
    public int itemsFree { get { return itemsMax - itemsUsed; } }

    public void initialise (int count, GameObject prefab) {

        for (int i = 0; i < count; i++) {
            StaticModel_PoolItem item = new StaticModel_PoolItem ();
            item.prefabInstance = (GameObject)Object.Instantiate (prefab);
            item.prefabInstance.SetActive (false);
            items.Add (item);
        }

    }

    /// <summary>
    /// The first free item, now in use and active; null when every item is in use.
    /// </summary>
    public StaticModel_PoolItem fetch () {

        StaticModel_PoolItem item = items.Find (x => !x.inUse);
        if (item != null) {
            item.inUse = true;
            item.prefabInstance.SetActive (true);
        }
        return item;

    }

    public void release (StaticModel_PoolItem item) {

        item.inUse = false;
        item.prefabInstance.SetActive (false);

    }
}

public class StaticModel_PoolItem {

    public GameObject prefabInstance;
    public bool inUse;
}
