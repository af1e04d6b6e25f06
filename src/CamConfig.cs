/*
 * Camera tuning asset: look sensitivity, pitch limits in degrees, and walk rotation speed and
 * strength.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CamConfig", menuName = "Configs/CamConfig")]
public class CamConfig : ScriptableObject
{
        public float sensivity = 0.1f;

        public float maxX = 80f;

        public float minX = -80f;

        public float walkRotateSpeed = 10f;
        public float walkRotateStrength = 3f;
}
