using UnityEngine;

public class SingletonLoaderScript : MonoBehaviour {

    public GameObject admobManager;//So it must be assigned via the inspector
	void Awake () {

        // Spawns the manager only while AdMobAdCreationScript.instance is still null.
        if (AdMobAdCreationScript.instance == null)
        {
            Instantiate(admobManager);
        }	
	}
	
}
