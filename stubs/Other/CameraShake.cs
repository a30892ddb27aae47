// Replacement for Thinksquirrel Software's CameraShake add-on, written from the game's callers
// (BlockCollider, ObstacleCarCollider, WallCarCollider): a plain stand-in; nothing moves.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance,
            float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale)
        {
        }
    }
}
