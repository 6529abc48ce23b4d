/*
 * Debug screen for StaticModel_Pool: it creates a pool of 10 prefab copies on Start, draws its
 * max, used and free counters, and offers two buttons. GET fetches an item, and REL releases the
 * first in-use item it finds, one per click.
 */
using UnityEngine;

public class Test_Pool : MonoBehaviour {

    public GameObject prefab;

    StaticModel_Pool _pool;

    // Use this for initialization
    void Start () {

        _pool = new StaticModel_Pool ();
        _pool.initialise (10, prefab);

    }

    void OnGUI () {

        GUI.Label (new Rect (10, 10, 400, 20), "MAX:" + _pool.itemsMax);
        GUI.Label (new Rect (10, 30, 400, 20), "USE:" + _pool.itemsUsed);
        GUI.Label (new Rect (10, 50, 400, 20), "FRE:" + _pool.itemsFree);

        if (GUI.Button (new Rect (10, 100, 100, 20), "GET")) {
            StaticModel_PoolItem item = _pool.fetch ();
            // fetch can hand back null, so the random placement within -5 to 5 on x and z runs
            // only when an item came back.
            if (item != null) {
                item.prefabInstance.transform.position = new Vector3 (Random.Range (-5f, 5f), 0, Random.Range (-5f, 5f));
            }
        }
        if (GUI.Button (new Rect (10, 130, 100, 20), "REL")) {
            foreach (StaticModel_PoolItem item in _pool.items) {
                if (item.inUse) {
                    _pool.release (item);
                    break;
                }
            }
        }
    }
}
