/*
 * Each LateUpdate places the camera on a sphere of radius CameraLength around TargetTrans, at
 * elevation CameraDir and azimuth CameraAzi in degrees. It then aims the camera at the target and
 * shifts it slightly. Without a target it does nothing.
 */
using UnityEngine;

public class CameraScriptForDebug : MonoBehaviour {

    [SerializeField]
    private Transform TargetTrans;

    private Vector3 cameraPosition;
    [SerializeField]
    public float CameraLength = 16.0f;
    [SerializeField]
    public float CameraDir = 48.0f;
    [SerializeField]
    public float CameraAzi = 160.0f;
    [SerializeField]
    public float CameraOffsetHeiht = 1.0f;

    /// <summary>
    /// LateUpdate runs after every Update, so the target's movement for this frame is already
    /// applied.
    /// </summary>
    void LateUpdate()
    {
        CalcCameraPosition();
    }
    private void CalcCameraPosition()
    {
        if (TargetTrans == null)
        {
            return;
        }
        // Height is sin(CameraDir)·CameraLength, and the horizontal part points away from the
        // azimuth direction; CameraDir 90 puts the camera straight above at height CameraLength.
        Vector3 vec = new Vector3(Mathf.Sin(CameraAzi * Mathf.Deg2Rad) * -Mathf.Cos(CameraDir * Mathf.Deg2Rad) * CameraLength, Mathf.Sin(CameraDir * Mathf.Deg2Rad) * CameraLength, Mathf.Cos(CameraAzi * Mathf.Deg2Rad) * -Mathf.Cos(CameraDir * Mathf.Deg2Rad) * CameraLength);
        Vector3 cameratarget = TargetTrans.position + vec;


        // The rotation is taken before the offsets below, so the camera keeps its aim and is not
        // re-aimed after the shift.
        Vector3 rotVec = TargetTrans.position - cameratarget;
        Quaternion rot = Quaternion.LookRotation(rotVec);
        transform.rotation = rot;

        // Adds one unit along the azimuth direction, which for elevations below 90 degrees moves
        // the camera horizontally toward the target.
        cameratarget.x = cameratarget.x + Mathf.Sin(CameraAzi * Mathf.Deg2Rad);
        cameratarget.y = cameratarget.y + CameraOffsetHeiht;
        cameratarget.z = cameratarget.z + Mathf.Cos(CameraAzi * Mathf.Deg2Rad);

        transform.position = cameratarget;
    }
}
