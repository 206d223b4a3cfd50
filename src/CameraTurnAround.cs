/*
 * Moves the main camera smoothly toward the pose of a helper object, CameraTurnerObject, which the
 * public methods reposition as a target. CameraFollower, TurnCamera and PointerExit each set that
 * target's position and rotation and raise ShouldLerp. Update then eases the camera toward it each
 * frame, drags the background along, and clears the flag once the camera arrives. The player
 * position is read from PlayerController at Awake and again in CameraFollower.
 */
using UnityEngine;

public class CameraTurnAround : MonoBehaviour
{
    GameObject TheMainCamera;
    public bool ShouldLerp;
    GameObject CameraTurnerObject;
    /// <summary>
    /// Keeps the inspector value of LerpT so CameraFollower can slow it down and TurnCamera can
    /// restore it.
    /// </summary>
    private float OriginalLerpT;

    public float LerpT = 5.0f;
    /// <summary>
    /// Divisor CameraFollower applies to the speed; with the defaults, 5 / 10 gives a follow speed
    /// of 0.5.
    /// </summary>
    public float LerpTDiff = 10.0f;

    private GameObject Player;
    private Vector2 PlayerPos;

    public Vector3 MainCameraOriginalPos;
    public Vector3 MainCameraOriginalRot;
    private GameObject Background;

    void Awake()
    {
        OriginalLerpT = LerpT;
        ShouldLerp = false;
        TheMainCamera = GameObject.Find("MainCamera");
        CameraTurnerObject = GameObject.Find("CameraTurnerObject");
        Player = GameObject.Find("Player");
        Background = GameObject.Find("BackGround");
        // The player's 2D Pos maps x to world x and y to world z in the camera poses built from
        // it.
        PlayerPos = Player.GetComponent<PlayerController>().Pos;
        TheMainCamera.GetComponent<Camera>().orthographicSize = 5.0f;
        Color RandomColor = new Color(Random.Range(0.3f, 0.4f), Random.Range(0.5f, 0.6f), Random.Range(0.5f, 0.7f));
        RandomColor = new Color(RandomColor.r - 0.1f, RandomColor.g - 0.1f, RandomColor.b - 0.1f);
        MainCameraOriginalPos = new Vector3(PlayerPos.x - 1.8f, 10.5f, PlayerPos.y - 8.0f);
        // The starting rotation is reused as the rest orientation by CameraFollower, TurnCamera
        // and PointerExit.
        MainCameraOriginalRot = TheMainCamera.transform.eulerAngles;
    }

    // Update is called once per frame
    private void Update()
    {
        if (ShouldLerp == true)
        {
            // Shifts the background on x and z by the camera's remaining offset from the target,
            // scaled by deltaTime / 20, so it drifts with the move while y stays fixed.
            Background.transform.position = new Vector3(Background.transform.position.x + (Time.deltaTime * (TheMainCamera.transform.position.x - CameraTurnerObject.transform.position.x)) / 20, Background.transform.position.y, Background.transform.position.z + (Time.deltaTime * (TheMainCamera.transform.position.z - CameraTurnerObject.transform.position.z)) / 20);
            // Lerping from the current pose by deltaTime * LerpT eases out: at 60 fps with LerpT
            // 5, each frame closes about 8% of the remaining gap, so the camera never lands
            // exactly without the snap below.
            TheMainCamera.transform.position = Vector3.Lerp(TheMainCamera.transform.position, CameraTurnerObject.transform.position, Time.deltaTime * LerpT);
            TheMainCamera.transform.rotation = Quaternion.Lerp(TheMainCamera.transform.rotation, CameraTurnerObject.transform.rotation, Time.deltaTime * LerpT);
            // Within 0.01 degrees and 0.01 units the pose is snapped and the flag cleared, ending
            // the per-frame work.
            if (Quaternion.Angle(TheMainCamera.transform.rotation, CameraTurnerObject.transform.rotation) < 0.01f && Vector3.Distance(TheMainCamera.transform.position, CameraTurnerObject.transform.position) < 0.01f)
            {
                TheMainCamera.transform.position = CameraTurnerObject.transform.position;
                TheMainCamera.transform.rotation = CameraTurnerObject.transform.rotation;
                ShouldLerp = false;
            }
        }
    }

    public void CameraFollower(){
        PlayerPos = Player.GetComponent<PlayerController>().Pos;
        // Target sits behind and above the player: a player at (4, 2) gives (0.2, 10.5, -8).
        MainCameraOriginalPos = new Vector3(PlayerPos.x - 3.8f, 10.5f, PlayerPos.y - 10.0f);

        CameraTurnerObject.transform.position = MainCameraOriginalPos;
        CameraTurnerObject.transform.eulerAngles = MainCameraOriginalRot;
        LerpT = OriginalLerpT / LerpTDiff;
        ShouldLerp = true;
    }

    public void TurnCamera()
    {
        LerpT = OriginalLerpT;
        // Target is the rest position moved 12.7 on x and 22.5 on z, facing the opposite way
        // through 180 added to yaw, at full speed.
        CameraTurnerObject.transform.position = new Vector3(MainCameraOriginalPos.x + 12.7f, MainCameraOriginalPos.y, MainCameraOriginalPos.z + 22.5f);
        CameraTurnerObject.transform.eulerAngles = new Vector3(MainCameraOriginalRot.x, MainCameraOriginalRot.y + 180, MainCameraOriginalRot.z);
        ShouldLerp = true;
    }

    public void PointerExit()
    {
        // Returns the target to the rest pose while keeping whatever LerpT is current.
        ShouldLerp = false;
        CameraTurnerObject.transform.position = MainCameraOriginalPos;
        CameraTurnerObject.transform.eulerAngles = MainCameraOriginalRot;
        ShouldLerp = true;
    }
}
