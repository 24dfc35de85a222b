/*
 * A third-person camera that follows a transform named "EmptyBody" in LateUpdate. It damps its yaw
 * toward the target's yaw plus the RotationY offset, and its height toward the target's height
 * plus height. It then sits distance units behind that yaw and looks at the target. Free freezes
 * the yaw, height and look direction at their current values, and LevelComp stops the
 * field-of-view easing driven by the robot animator's "motion" float. Helper routines move
 * EmptyBody toward a fight camera point, back to its starting local pose, or upward, and ease
 * distance between the idle and walking values.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollowNew : MonoBehaviour
    {
        public float distance = 11.0f;
        public float height = 6.0f;

        [SerializeField]
        public Transform target;

        public float RotationY;
        public float rotationDamping;
        public float heightDamping;
        Transform camera_switch_point_super_villian_fight;
        
        /// <summary>
        /// Saved in Start as a local pose so that MoveBackToOriginalTransform can ease EmptyBody
        /// back to it.
        /// </summary>
        Vector3 empty_body_original_position;
        Quaternion empty_body_original_rotation;

        public bool Free = false;
        public bool LevelComp = false;

        public bool isFightSequence = false;
        private float originalDistance;
        /// <summary>
        /// Set in Start to two units closer than the starting distance, e.g. 11 gives 9.
        /// </summary>
        private float idleDistance;
        /// <summary>
        /// Both values are 40, so the field of view settles at 40 whether the robot is idle or
        /// moving.
        /// </summary>
        private float idleFieldofView = 40;
        private float walkFiedlofView = 40;
        private bool isGameplayScene;

        void Awake()
        {
            if (FindObjectOfType<EventHandlerHUD>())
            {
                isGameplayScene = true;
            }
        }

        void Start()
        {
            isFightSequence = false;
            // Start needs both "EmptyBody" and "camera_switch_point_super_villian_fight" to be in
            // the scene.
            target = GameObject.Find("EmptyBody").transform;
            empty_body_original_position = target.localPosition;
            empty_body_original_rotation = target.localRotation;
            originalDistance = distance;
            idleDistance = distance - 2;
            camera_switch_point_super_villian_fight = GameObject.Find("camera_switch_point_super_villian_fight").transform;
        }
        void LateUpdate()
        {
            if (!target)
            {
                target = GameObject.Find("EmptyBody").transform;
            }

            if (!target)
                return;
            if(!LevelComp)
                MoveCameraFieldOfView();
            // Keeps RotationY bounded before it is added to the wanted yaw.
            resetY();
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            if (!Free)
            {
                // LerpAngle goes the short way around 360; with a rotationDamping of 2 at 60 fps,
                // the yaw closes about 3.3% of the remaining gap each frame.
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle + RotationY, rotationDamping * Time.deltaTime);
            }

            if (!Free)
            {
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            }

            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            transform.position = target.position;
            // With yaw 0, distance 11 and the target at the origin, this puts the camera at (0, y,
            // -11), and the next line swaps y for the damped height.
            transform.position -= currentRotation * Vector3.forward * distance;

            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            if (!Free)
            {
                // When Free is set, the camera's rotation is left as it is.
                transform.LookAt(target);
            }
        }

        #region functions
        /// <summary>
        /// Values past ±360 become 0, and values past ±180 jump to the opposite end instead of
        /// wrapping, e.g. 400 becomes 0 and 200 becomes -180.
        /// </summary>
        void resetY()
        {
            if (RotationY > 360)
            {
                RotationY = 0;
            }
            else if (RotationY < -360)
            {
                RotationY = 0;
            }

            if (RotationY > 180)
            {
                RotationY = -180;
            }

            if (RotationY < -180)
            {
                RotationY = 180;
            }
        }

        void MoveEmptyBodyForFightSequence()
        {
            if (!camera_switch_point_super_villian_fight)
            {
                camera_switch_point_super_villian_fight = GameObject.Find("camera_switch_point_super_villian_fight").transform;
            }
            // A factor of deltaTime times 3 covers a share of the remaining gap each frame, so
            // EmptyBody nears the point without landing on it exactly.
            target.position = Vector3.Lerp(target.position, camera_switch_point_super_villian_fight.position, Time.deltaTime * 3);
            target.rotation = Quaternion.Slerp(target.rotation, camera_switch_point_super_villian_fight.rotation, Time.deltaTime * 3);
            
        }

        void MoveBackToOriginalTransform()
        {
            target.localPosition = Vector3.Lerp(target.localPosition, empty_body_original_position, Time.deltaTime * 2);
            target.localRotation = Quaternion.Slerp(target.localRotation, empty_body_original_rotation, Time.deltaTime * 3);
            // While layer 0 plays "Idle", the camera eases in to idleDistance at half the rate it
            // eases back out.
            if (SingletonForScripts<References>.Instance.RoboAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                distance = Mathf.Lerp(distance, idleDistance, Time.deltaTime);
            }
            else
            {
                distance = Mathf.Lerp(distance, originalDistance, Time.deltaTime * 2);
            }
        }

        void MoveEmptyBodyUp()
        {
            // Each call aims one unit above the current position, so the body keeps rising (about
            // 0.033 units per frame at 60 fps) instead of settling; distance grows the same way,
            // while RotationY nears 90.
            target.localPosition = Vector3.Lerp(target.localPosition, target.localPosition + new Vector3(0, 1, 0), Time.deltaTime * 2);
            distance = Mathf.Lerp(distance, distance + 3, Time.deltaTime * 2);
            RotationY = Mathf.Lerp(RotationY, 90, Time.deltaTime * 2);
        }

        void MoveCameraFieldOfView()
        {
            // This only runs while the robot is active; a "motion" of exactly 0 counts as idle,
            // and any other value counts as walking.
            if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeSelf)
            {
                if (SingletonForScripts<References>.Instance.RoboAnimator.GetFloat("motion") == 0)
                {
                    GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, idleFieldofView, Time.deltaTime * 0.8f);
                }
                if (SingletonForScripts<References>.Instance.RoboAnimator.GetFloat("motion") != 0)
                {
                    GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, walkFiedlofView, Time.deltaTime * 0.8f);
                }
            }
        }
        #endregion
    }
}
