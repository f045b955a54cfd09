/*
 * Keeps this object behind and above a target. It runs in LateUpdate so it reads the target after
 * other scripts have moved it in Update. It eases its yaw toward the target's and its height
 * toward the target's height plus height. Then it places itself distance units behind the target
 * along that yaw and looks at it.
 */
using UnityEngine;

namespace ZalriLix
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10.0f;
        [SerializeField]
        private float height = 5.0f;

        void Start()
        {

        }

        void LateUpdate()
        {
            // With no target nothing moves.
            if (!target)
                return;

            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damping times deltaTime is the fraction of the gap closed each frame; a damping of 0
            // never turns or rises.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            transform.position = target.position;
            // Subtracting the rotated forward vector sets it distance units behind the target on
            // the eased yaw.
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            transform.LookAt(target);
        }
    }
}
