/*
 * Drives the main menu: it loads saved settings from PlayerPrefs with defaults, shows them on the
 * UI, and lets buttons toggle music, controller type, the visible canvas and which level scene
 * opens. Start must run before the toggles, because it finds the canvases and the text and reads
 * the stored values. Music and controller settings are stored as 1 or 2, and every change is
 * written straight back to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class M_Main : MonoBehaviour
{
    GameObject MainCanvas;
    GameObject LevelsCanvas;

    /// <summary>
    /// 1 means sound on and 2 means muted; any other value leaves volume and sprite untouched.
    /// </summary>
    int musicOnOff;

    /// <summary>
    /// 1 shows Swipe and 2 shows Buttons; other values leave the text as it is.
    /// </summary>
    int ControllerType;

    Text ControllerText;

    public Button[] Levels;

    /// <summary>
    /// Number of unlocked levels, read from the Progress key, defaulting to 1.
    /// </summary>
    int Progress;

    public Button MusicOnOffButton;

    public IEnumerator WaitAbitAndCount()
    {
        // After a three-second delay this calls counter on the shared AdsController; each
        // level-opening method stops it first if it is still waiting.
        yield return new WaitForSeconds(3.0f);
        AdsController.instance.counter();
    }

    void Start()
    {
        StartCoroutine(WaitAbitAndCount());
        // Sets normal speed so the menu runs even if time was stopped before it loaded.
        Time.timeScale = 1.0f;
        if (PlayerPrefs.HasKey("MusicOnOff") == false)
        {
            PlayerPrefs.SetInt("MusicOnOff", 1);
        }
        musicOnOff = PlayerPrefs.GetInt("MusicOnOff");

        if (PlayerPrefs.HasKey("ControllerType") == false)
        {
            PlayerPrefs.SetInt("ControllerType", 1);
        }
        ControllerType = PlayerPrefs.GetInt("ControllerType");

        if (PlayerPrefs.HasKey("Progress") == false)
        {
            PlayerPrefs.SetInt("Progress", 1);
        }
        Progress = PlayerPrefs.GetInt("Progress");

        MainCanvas = GameObject.Find("MainCanvas");
        LevelsCanvas = GameObject.Find("LCanvas");

        ControllerText = GameObject.Find("ChangeControllerText").GetComponent<Text>();

        UpdateController();
        UpdateMusic();
        UpdateProgress();
    }
    void UpdateProgress()
    {
        // Locks all buttons
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].interactable = false;
        }
        // unlock buttons up to the progress
        for (int i = 0; i < Mathf.Min(Progress, Levels.Length); i++)
        {
            if (Levels[i] != null)
            {
                Levels[i].interactable = true;
            }
        }
    }
    public Sprite MusOn;
    public Sprite MusOff;

    void UpdateMusic()
    {
        if (musicOnOff == 1)
        {
            AudioListener.volume = 1f;
            MusicOnOffButton.GetComponent<Image>().sprite = MusOn;
        }
        else if (musicOnOff == 2)
        {
            AudioListener.volume = 0;
            MusicOnOffButton.GetComponent<Image>().sprite = MusOff;
        }
    }

    public void MusicOnOff()
    {
        if (musicOnOff == 1)
        {
            musicOnOff = 2;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("MusicOnOff", 2);
        }
        else if (musicOnOff == 2)
        {
            musicOnOff = 1;
            AudioListener.volume = 1f;
            PlayerPrefs.SetInt("MusicOnOff", 1);
        }

        // UpdateMusic reapplies the volume and swaps the button sprite to match the new state.
        UpdateMusic();
    }

    void UpdateController()
    {
        if (ControllerType == 1)
        {
            ControllerText.text = "Swipe";
        }
        else if (ControllerType == 2)
        {
            ControllerText.text = "Buttons";
        }
    }

    public void ControllerChange()
    {
        if (ControllerType == 1)
        {
            ControllerType = 2;
            PlayerPrefs.SetInt("ControllerType", 2);
        }
        else if (ControllerType == 2)
        {
            ControllerType = 1;
            PlayerPrefs.SetInt("ControllerType", 1);
        }

        UpdateController();
    }

    public void CanvasOpenClose()
    {
        Canvas MC = MainCanvas.GetComponent<Canvas>();
        Canvas LC = LevelsCanvas.GetComponent<Canvas>();
        // If both canvases are on or both are off, the state resets to the main canvas; otherwise
        // the two swap, so exactly one is visible after each call.
        if ((MC.enabled == true && LC.enabled == true) || (MC.enabled == false && LC.enabled == false))
        {
            Debug.Log("Canvas error, Check how they are enabled.");
            MC.enabled = true;
            LC.enabled = false;
        }
        else
        {
            MC.enabled = !MC.enabled;
            LC.enabled = !LC.enabled;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Used for debuging, restart button
        if (Input.GetKeyDown(KeyCode.R))
        {
            // R reloads the active scene by its build index.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void OpenLevel1()
    {
        // Each OpenLevel method stops this component's coroutines, then loads build index level
        // number plus one, so level 1 is index 2 and level 10 is index 11.
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
    }
    public void OpenLevel2()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(3);
    }
    public void OpenLevel3()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(4);
    }
    public void OpenLevel4()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
    }
    public void OpenLevel5()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(6);
    }
    public void OpenLevel6()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(7);
    }
    public void OpenLevel7()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(8);
    }
    public void OpenLevel8()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(9);
    }
    public void OpenLevel9()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(10);
    }
    public void OpenLevel10()
    {
        StopAllCoroutines();
        UnityEngine.SceneManagement.SceneManager.LoadScene(11);
    }
}
