/*
 * Lazily created singleton holding FirePointViewMode points; _LateUpdate calls Onfire on each one
 * whose IsFire is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirePointManager : MonoBehaviour {
    public List<FirePointViewMode> firePointDiffuses = new List<FirePointViewMode>();
    private static FirePointManager Instance;
    /// <summary>
    /// On the first call it creates a GameObject named FirePointManager carrying this component;
    /// later calls return that same instance.
    /// </summary>
    public static FirePointManager GetInstance() {
        if (Instance == null) {
            GameObject go = new GameObject();
            go.name = "FirePointManager";
            Instance = go.AddComponent(typeof(FirePointManager)) as FirePointManager;
        }
        return Instance;
    }

    void _LateUpdate() {
        foreach (FirePointViewMode fire in firePointDiffuses) {
            if (fire.IsFire) {
                fire.Onfire();
            }
        }
    }
}
