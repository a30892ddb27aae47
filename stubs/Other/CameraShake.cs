// Replacement for Thinksquirrel Software's CameraShake add-on, written from the game's callers
// (BlockCollider, ObstacleCarCollider, WallCarCollider): a plain stand-in that records that a shake
// is running; nothing moves.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        static float shakeUntil = -1f;

        public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance,
            float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale)
        {
            float length = speed > 0f ? numberOfShakes / speed : 0f;
            if (Time.time + length > shakeUntil) shakeUntil = Time.time + length;
        }
    }
}
