/*
 * Raises or lowers a group of objects by 40 units and marks their grid cells on the Summoner's
 * Map. HandleApp flips the shown state, sets the target height from the first object and writes 1
 * or 0 into each listed cell. LateUpdate then eases every object toward that height each frame and
 * snaps them all once the last one is within 0.1. Awake must find the object named Summoner before
 * HandleApp runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppearController : MonoBehaviour
{

    #region Fields

    private GameObject SummonerGO;
    private Summoner Summoner;

    /// <summary>
    /// Objects moved together. The first sets the target height and the last decides when they
    /// snap, so the list must not be empty while moving.
    /// </summary>
    public List<GameObject> APP;
    /// <summary>
    /// Cells of the Summoner Map, with each component truncated to an int when used as an index.
    /// </summary>
    public List<Vector2> APPPlaces;
    /// <summary>
    /// Multiplied by Time.deltaTime, so 3 × 0.016 ≈ 0.048 of the 40-unit offset is covered per
    /// frame, about 1.9 units.
    /// </summary>
    public float LerpT = 3f;

    private bool GOsAppeared;
    private bool ShouldLerp;
    private float YHeight;
    #endregion Fields

    #region Methods
    public void HandleApp()
    {
        // Each call reverses the direction of the previous one.
        GOsAppeared = !GOsAppeared;
        ShouldLerp = true;
        if (GOsAppeared)
        {
            // If the first object is at y 2, the target is 42.
            YHeight = APP[0].transform.position.y + 40f;
            for (int c = 0; c < APPPlaces.Count; c++)
            {
                SummonerGO.GetComponent<Summoner>().Map[(int)APPPlaces[c].x, (int)APPPlaces[c].y] = 1;
            }
        }
        else
        {
            YHeight = APP[0].transform.position.y - 40f;
            for (int c = 0; c < APPPlaces.Count; c++)
            {
                SummonerGO.GetComponent<Summoner>().Map[(int)APPPlaces[c].x, (int)APPPlaces[c].y] = 0;
            }
        }
    }

    void LateUpdate()
    {
        if (ShouldLerp)
        {
            if (GOsAppeared)
            {
                for (int i = 0; i < APP.Count; i++)
                {
                    APP[i].transform.position = Vector3.Lerp(APP[i].transform.position,
                        new Vector3(APP[i].transform.position.x, APP[i].transform.position.y + 40f, APP[i].transform.position.z), LerpT * Time.deltaTime);
                    // Once the last object passes 41.9 in that example, every object is placed
                    // exactly at YHeight.
                    if (YHeight - 0.1f < APP[APP.Count - 1].transform.position.y)
                    {
                        for (int c = 0; c < APP.Count; c++)
                        {
                            APP[c].transform.position = new Vector3(APP[c].transform.position.x, YHeight, APP[c].transform.position.z);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < APP.Count; i++)
                {
                    APP[i].transform.position = Vector3.Lerp(APP[i].transform.position,
                        new Vector3(APP[i].transform.position.x, APP[i].transform.position.y - 40f, APP[i].transform.position.z), LerpT * Time.deltaTime);
                }
                // When lowering, the snap happens once the last object drops below YHeight plus
                // 0.1.
                if (YHeight + 0.1f > APP[APP.Count - 1].transform.position.y)
                {
                    for (int c = 0; c < APP.Count; c++)
                    {
                        APP[c].transform.position = new Vector3(APP[c].transform.position.x, YHeight, APP[c].transform.position.z);
                    }
                }
            }
        }
    }

    void Awake()
    {
        ShouldLerp = false;
        GOsAppeared = false;
            SummonerGO = GameObject.Find("Summoner");
    }

    IEnumerator WaitAndGo(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        ShouldLerp = false;
        GOsAppeared = false;
        SummonerGO = GameObject.Find("Summoner");
        APP = new List<GameObject>();
    }
    #endregion Methods
}
