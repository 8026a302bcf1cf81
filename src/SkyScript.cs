using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyScript : MonoBehaviour {

    public Sprite daySky;
    public Sprite sunsetSky;
    public Sprite nightSky;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// A temporary sky fades in over 3 seconds while this one fades out, then this one takes the
    /// new sprite at full alpha and the temporary one is destroyed. Day wins over night, and sunset
    /// is used when neither is set.
    /// </summary>
    public void changeTheSky(bool isDay, bool isSunset, bool isNight)
    {
        GameObject newSky = new GameObject("NewSky");
        // This object must have a parent, and the temporary sky copies its position and scale.
        GameObject background = this.gameObject.transform.parent.gameObject;

        newSky.transform.parent = background.transform;
        newSky.transform.position = this.transform.position;
        newSky.transform.localScale = this.transform.localScale;

        //Add sprite render component.
        newSky.AddComponent<SpriteRenderer>();

        //Assign the new SpriteRenderer to a variable.
        SpriteRenderer newSkySprite = newSky.GetComponent<SpriteRenderer>();

        //Make the new sky invisable.
        newSkySprite.material.color = new Color(1, 1, 1, 0);

        //Assign the sky gameObject's SpriteRenderer to a variable.
        SpriteRenderer skyObject = this.gameObject.GetComponent<SpriteRenderer>();

        //Assign the new sky graphics.
        if(isDay == true)
        {
            newSkySprite.sprite = daySky;
        }
        else if (isNight == true)
        {
            newSkySprite.sprite = nightSky;
        }
        else
        {
            newSkySprite.sprite = sunsetSky;
        }

        //Change the sky colour.
        FadeTheRendererToAlpha(1.0f, newSkySprite, 3.0f, delegate(bool faded)
        {
            print("New sky faded in!");
        });

        //Change the sky colour.
        FadeTheRendererToAlpha(0.0f, skyObject, 3.0f, delegate(bool faded)
        {
            print("Old sky faded out!");

            //Assign the new sky graphics.
            if (isDay == true)
            {
                skyObject.sprite = daySky;
            }
            else if (isNight == true)
            {
                skyObject.sprite = nightSky;
            }
            else
            {
                skyObject.sprite = sunsetSky;
            }

            //Make the CURRENT sky visable again!!
            skyObject.material.color = new Color(1, 1, 1, 1);

            //Destroy the new sky.
            Destroy(newSky);
        });
    }

    void FadeTheRendererToAlpha(float aValue, SpriteRenderer renderer, float aTime, System.Action<bool> theCompletion)
    {
        StartCoroutine(FadeTo(aValue, renderer, aTime, theCompletion));
    }

    IEnumerator FadeTo(float aValue, SpriteRenderer renderer, float aTime, System.Action<bool> completion)
    {
        float alpha = renderer.material.color.a;
        // With aTime 3 at 60 fps, t grows by about 0.0056 each frame, so the fade takes about 180
        // frames. The last alpha set can fall short of aValue before completion runs.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            // Colour is reset to white, so any tint on the material is lost.
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            renderer.material.color = newColor;
            yield return null;
        }

        completion(true);
    }
}
