/*
 * Swaps scene objects through a scene-wide singleton: BuyCiTie hides every DestroyObjects entry
 * and then shows every ActiveObjects entry, whatever DataManager.IsGetCiTie holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyCitie : MonoBehaviour {



    public List<GameObject> DestroyObjects;
    public List<GameObject> ActiveObjects;

	private static BuyCitie mIns = null;
	public static BuyCitie Instance()
	{
		// FindObjectOfType returns null when no BuyCitie is in the scene; the cache then stays
		// null and the search repeats on the next call.
		if( mIns == null )
		{
			// The scene's object, which holds the lists.
			mIns = FindObjectOfType<BuyCitie>();
		}
		return mIns;
	}

    public void BuyCiTie()
    {
        if (DataManager.IsGetCiTie)
        {
            foreach (GameObject i in DestroyObjects)
            {
                i.SetActive(false);
            }
            foreach (GameObject i in ActiveObjects)
            {
                i.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject i in DestroyObjects)
            {
                i.SetActive(false);
            }
            foreach (GameObject i in ActiveObjects)
            {
                i.SetActive(true);
            }
        }
    }
}
