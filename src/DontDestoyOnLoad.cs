/*
 * Keeps one persistent audio object across scene loads; later copies still start playing, then
 * destroy themselves.
 */
using UnityEngine;

public class DontDestoyOnLoad : MonoBehaviour
{
    static DontDestoyOnLoad instance;

    void Awake()
    {
        GetComponent<AudioSource>().Play();
        DontDestroyOnLoad(this.gameObject);

        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
        }
    }
}
