using UnityEngine;
using UnityEngine.UI;
public class FPSCounter : MonoBehaviour
{
    private int fpsCounter;
    private float Second;
    public Text TheFPSText;

    private void Awake()
    {
        // targetFrameRate is ignored while vSync is on, so vSync is disabled first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    // Start is called before the first frame update
    void Start()
    {
        fpsCounter = 0;
        Second = 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        fpsCounter++;
        Second -= Time.deltaTime;
        if (Second < 0)
        {
            // The overshoot past zero is dropped, so each window runs slightly over one second.
            Second = 1.0f;
            TheFPSText.text = "FPS: " + fpsCounter;
            fpsCounter = 0;
        }
    }
}
