// Replacement for the SwiftShadows add-on's SS_ShadowManager, written from its caller
// (IxdaRen/SwiftShadows/SS_CameraEvents.cs): a plain stand-in for a renderer effect. There are no
// shadows to draw.
using UnityEngine;

namespace IxdaRen.SwiftShadows
{
    public class SS_ShadowManager : MonoBehaviour
    {
        static SS_ShadowManager instance;

        /// <summary>True once the manager has been destroyed (at the end of the game).</summary>
        public static bool IsDestroyed { get; private set; }

        /// <summary>The manager, made on first use on its own kept object.</summary>
        public static SS_ShadowManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("SS_ShadowManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<SS_ShadowManager>();
                }
                return instance;
            }
        }

        /// <summary>A camera is about to cull: there are no shadows to draw.</summary>
        public void OnCameraPreCull(Camera camera)
        {
        }

        void OnDestroy()
        {
            if (instance == this) IsDestroyed = true;
        }
    }
}
