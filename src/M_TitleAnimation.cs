/*
 * On start, parents this object under MpT1 and rotates TurnerObject to 270 degrees about z; Update
 * does nothing afterwards.
 */
using UnityEngine;

public class M_TitleAnimation : MonoBehaviour
{
    public float LerpT;
    GameObject Handle1;
    Vector3 TargetRot;

    GameObject TurnerObject;
    // Start is called before the first frame update
    void Start()
    {
        Handle1 = GameObject.Find("MpT1");
        TurnerObject = GameObject.Find("TurnerObject");
        transform.SetParent(Handle1.transform);
        TargetRot = new Vector3(0, 0, 270);
        TurnerObject.transform.eulerAngles = TargetRot;

    }

    void Update()
    {
    }
}
