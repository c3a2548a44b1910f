/*
 * Places the camera in each LateUpdate behind a tagged target at a fixed horizontal distance. Its
 * yaw and height ease toward the target's yaw and the target's height plus an offset.
 * BattleManager's ISCameraLookat_Win flag switches the camera once to a nearby win target, with a
 * lower height and much faster damping.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    private Transform target_Win;
    [SerializeField]
    private float distance = 10.0f;
    [SerializeField]
    private float height = 5.0f;
    [SerializeField]
    private float rotationDamping;
    [SerializeField]
    private float heightDamping;

    BattleManager battleManager;
    public Vector3 Angletemp;

    void Start()
    {
        battleManager = BattleManager.GetInstance();
    }

    private void FindTarget()
    {
        target = GameObject.FindGameObjectWithTag("CameraTarget").transform;
        target_Win = target.transform.parent.Find("CameraTarget_Win");
    }
    void LateUpdate()
    {
        // Until a target is found, the frame only searches for it by tag and moves nothing.
        if (!target)
        {
            FindTarget();
            return;
        }

        // Clearing the flag here makes the switch and the 50x damping increase happen once each
        // time the flag is set.
        if (battleManager.ISCameraLookat_Win)
        {
            target = target_Win;
            height = 4f;
            battleManager.ISCameraLookat_Win = false;
            rotationDamping *= 50f;
            heightDamping *= 50f;
        }

        transform.LookAt(target);

        float wantedRotationAngle = target.eulerAngles.y;

        float wantedHeight = target.position.y + height;

        // This is read after the first LookAt, so the starting yaw is the one facing the target.
        // With zero damping, yaw and height never change.
        float currentRotationAngle = transform.eulerAngles.y;

        float currentHeight = transform.position.y;
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // With distance 10 and yaw 0, the camera sits 10 units along -z from the target before its
        // height is replaced.
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);
    }
}
