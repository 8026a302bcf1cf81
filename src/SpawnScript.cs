/*
 * Spawns a random prefab at this object's position, picking the day, night or sunset array from
 * flags set by SetDay, then reschedules itself after a random delay, so spawning loops from Start
 * onward.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {

	public GameObject[] obj;
	public GameObject[] sunsetObj;
	public GameObject[] nightObj;
    private bool isDay = true;
    private bool isSunset = false;
    private bool isNight = false;
	public float spawnMin = 1f;
	public float spawnMax = 2f;

	void Start () {
		Spawn ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Spawn()
	{
        // Day wins when both day and night are set; sunset is chosen whenever both are false.
        if (isDay == true)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays inside
            // the array.
            Instantiate(obj[Random.Range(0, obj.Length)], transform.position, Quaternion.identity);
        }
        else if (isNight == true)
        {
            Instantiate(nightObj[Random.Range(0, nightObj.Length)], transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(sunsetObj[Random.Range(0, sunsetObj.Length)], transform.position, Quaternion.identity);
        }

        // With the default spawnMin and spawnMax, the next spawn comes 1 to 2 seconds later.
        Invoke("Spawn", Random.Range(spawnMin, spawnMax));
	}

    /// <summary>
    /// Only later spawns use the new flags.
    /// </summary>
    public void SetDay(bool day, bool sunset, bool night)
    {
        isDay = day;
		isSunset = sunset;
		isNight = night;
    }
}
