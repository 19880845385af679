/*
 * Turns the object from the device gyroscope every frame and then eases pitch and roll back
 * towards zero. Start enables the gyro so that it reports rotation rates. Update applies the rate
 * first and the baseline pull second, so the pull acts on the already-rotated pose.
 */
using UnityEngine;

namespace HoloIndGazePointer
{
    public class GyroCamera : MonoBehaviour
    {

        void Start()
        {
            Input.gyro.enabled = true;

        }

        // Update is called once per frame
        void Update()
        {
           
            GyroModifyCamera();
            AdjustBaseline();
        }

        void GyroModifyCamera()
        {
            // The gyro's y rate drives pitch and its negated x rate drives yaw, each as a separate
            // local rotation; z is ignored.
            transform.Rotate(Input.gyro.rotationRateUnbiased.y, 0, 0);
            transform.Rotate(0, -Input.gyro.rotationRateUnbiased.x, 0);

        }

        void AdjustBaseline()
        {
            Vector3 angles = transform.localRotation.eulerAngles;

            // Euler x lies in [0,360): values below 180 are reduced and values from 180 up are
            // increased, with larger steps further from zero. For example, x=70 loses 0.2 per
            // frame and x=350 gains 0.05, while exactly 0 matches no branch.
            if (angles.x > 0f && angles.x < 60f)
            {
                angles.x -= 0.05f;
            }
            else if (angles.x >= 60f && angles.x < 120f)
            {
                angles.x -= 0.2f;
            }
            else if (angles.x >= 120f && angles.x < 180f)
            {
                angles.x -= 0.5f;
            }
            else if (angles.x < 360f && angles.x >= 300f)
            {
                angles.x += 0.05f;
            }
            else if (angles.x < 300f && angles.x >= 240f)
            {
                angles.x += 0.2f;
            }
            else if (angles.x < 240f && angles.x >= 180f)
            {
                angles.x += 0.5f;
            }

            if (angles.z > 0f && angles.z < 30f)
            {
                angles.z -= 0.05f;
            }
            else if (angles.z >= 30f && angles.z < 90f)
            {
                angles.z -= 0.2f;
            }
            else if (angles.z >= 90f && angles.z < 180f)
            {
                angles.z -= 0.5f;
            }
            else if (angles.z < 360f && angles.z >= 330f)
            {
                angles.z += 0.05f;
            }
            else if (angles.z < 330f && angles.z >= 270f)
            {
                angles.z += 0.2f;
            }
            else if (angles.z < 270f && angles.z >= 180f)
            {
                angles.z += 0.5f;
            }

            Debug.Log("angles: " + angles);
            transform.localRotation = Quaternion.Euler(angles);


        }
    }
}
