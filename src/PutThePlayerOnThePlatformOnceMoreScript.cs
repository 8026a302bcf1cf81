using UnityEngine;
using System;


//This script just puts the Player on a platform and never goes back again.


public class PutThePlayerOnThePlatformOnceMoreScript : MonoBehaviour
{
    /// <summary>
    /// Lifts the player 25 units up and blocks jumping at once; jumping comes back 0.7 seconds
    /// later.
    /// </summary>
    public void PutThePlayerOnThePlatform()
    {
        //The user should not be able to jump until the player cloth piece has been placed.
        turnOnOrOffThePlayerJumpFunctionality(false);

        this.transform.Translate(0f, 25f, 0f);

        //The user should be able to jump 0.7 seconds after the player cloth has been placed back on the platform.
        Invoke("turnOnPlayerJumpFunctionality", 0.7f);
    }

    /// <summary>
    /// Invoke finds this method by its name string, so renaming it means jumping never comes back.
    /// </summary>
    void turnOnPlayerJumpFunctionality()
    {
        turnOnOrOffThePlayerJumpFunctionality(true);
    }

    ///<param name="turnOn">A boolean that indicates whether the user should be able to jump.
    ///"true" represents that the functionality should be turned on.
    ///</param>
    void turnOnOrOffThePlayerJumpFunctionality(bool turnOn)
    {
        // Needs a KittenPlatformerUserControlScript on this same GameObject, or the assignments
        // below throw.
        KittenPlatformerUserControlScript kittenPlatformerUserControlScript = 
            this.gameObject.GetComponent<KittenPlatformerUserControlScript>();

        //Turn on the functionality.
        if(turnOn == true)
        {
            // Here true on the flag blocks jumping and false allows it.
            kittenPlatformerUserControlScript.playerIsGivenOneMoreChance = false;
        }
        else //Turn off the functionality.
        {
            kittenPlatformerUserControlScript.playerIsGivenOneMoreChance = true;
        }
    }

    /// <summary>
    /// Returns null when no object has any of the three tags, and compares squared distances
    /// without taking a square root.
    /// </summary>
    GameObject FindTheClosestPlatform()
    {
        GameObject[] smallGrassGround = GameObject.FindGameObjectsWithTag("SmallGrassGround");
        GameObject[] mediumGrassGround = GameObject.FindGameObjectsWithTag("MediumGrassGround");
        GameObject[] largeGrassGround = GameObject.FindGameObjectsWithTag("LargeGrassGround");

        GameObject[] combinedGrassGround = new GameObject[smallGrassGround.Length + mediumGrassGround.Length + largeGrassGround.Length];

        smallGrassGround.CopyTo(combinedGrassGround, 0);
        mediumGrassGround.CopyTo(combinedGrassGround, smallGrassGround.Length);
        largeGrassGround.CopyTo(combinedGrassGround, smallGrassGround.Length + mediumGrassGround.Length);

        GameObject closestPlatform = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        foreach (GameObject go in combinedGrassGround)
        {
            print(go.tag);

            Vector3 platformGoal = go.transform.position;

            // Each size is measured from a point 5, 10 or 20 units left of its position, so a
            // large ground at x = 30 counts as x = 10.
            if (go.tag == "MediumGrassGround")
            {
                platformGoal.x -= 10.0f;
            }
            else if (go.tag == "SmallGrassGround")
            {
                platformGoal.x -= 5.0f;
            }
            else if (go.tag == "LargeGrassGround")
            {
                platformGoal.x -= 20.0f;
            }

            Vector3 diff = platformGoal - position;
            float curDistance = diff.sqrMagnitude;

            if (curDistance < distance)
            {
                closestPlatform = go;
                distance = curDistance;
            }
        }
        return closestPlatform;
    }
}
