using UnityEngine;

[CreateAssetMenu(fileName = "PlayerConfig", menuName = "Configs/PlayerConfig")]
public class PlayerConfig : ScriptableObject
{
        public float speed = 4f;
        public float runSpeed = 7f;
        public float sitSpeed = 2f;
        public float acceleration = 8f;
        public float gravity = -9.81f;
        public float jumpVelocity = 5f;

        /// <summary>
        /// With height 2 and center 0, height 1 and center -0.5 keep the feet in place.
        /// </summary>
        public float sitHeight = 1f;

        public float sitCenter = -0.5f;
        public float sitLenght = 0.5f;
}
