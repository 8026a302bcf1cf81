using UnityEngine;

public class KittenPlatformerUserControlScript : MonoBehaviour {

    public bool playerIsGivenOneMoreChance = false;//While true the user cannot jump.

	// Update is called once per frame
	void Update () {

        //The kitten jumps when the "Jump" button goes down, unless jumping is blocked.
        if (Input.GetButtonDown("Jump") && playerIsGivenOneMoreChance == false)
        {
            this.transform.Translate(0f, 5f, 0f);
        }
	}
}
