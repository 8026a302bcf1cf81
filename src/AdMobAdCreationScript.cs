using UnityEngine;

public class AdMobAdCreationScript : MonoBehaviour {

    public static AdMobAdCreationScript instance;//The ad manager in the scene, once one is awake.

	/// <summary>
	/// The last ad manager to wake replaces any earlier one here.
	/// </summary>
	void Awake () {
        instance = this;
	}
}
