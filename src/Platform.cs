/*
 * Makes a platform rise into place: it starts 40 units below its scene position, waits a random
 * delay, then eases back up and removes only this component once settled.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    float RandomTimer;
    Vector3 OriginalPos;
    float LerpT;

    void Awake()
    {
        OriginalPos = transform.position;
        LerpT = 2.0f;
        // Both branches drop by the same 40, so Coin does not change the result.
        int Coin = Random.Range(0, 2);
        if(Coin == 0){
            transform.position = new Vector3(transform.position.x, transform.position.y - 40.0f, transform.position.z);
        }
        if (Coin == 1)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 40.0f, transform.position.z);
        }
        // Each platform waits between 0.2 and 1.5 seconds, which staggers their rises.
        RandomTimer = Random.Range(0.2f, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {
        RandomTimer -= Time.deltaTime;

        if(RandomTimer < 0)
        {
            // Eases with factor deltaTime * 2; within 0.01 units it snaps, resets x and z scale to
            // 1 keeping y, and Destroy(this) removes the script, not the GameObject.
            transform.position = Vector3.Lerp(transform.position, OriginalPos, Time.deltaTime * LerpT);
            if (Vector3.Distance(OriginalPos, transform.position) < 0.01f)
            {
                transform.position = OriginalPos;
                transform.localScale = new Vector3(1.0f, transform.localScale.y, 1.0f);
                Destroy(this);
            }
        }
    }
}
