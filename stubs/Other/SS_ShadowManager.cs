// Replacement for the SwiftShadows add-on's SS_ShadowManager, written from its caller
// (IxdaRen/SwiftShadows/SS_CameraEvents.cs): a plain stand-in for a renderer effect. There are no
// shadows to draw; it only notes the camera that is about to cull.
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

        /// <summary>The camera last about to cull.</summary>
        public Camera lastCamera;

        public void OnCameraPreCull(Camera camera)
        {
            lastCamera = camera;
        }

        void OnDestroy()
        {
            if (instance == this) IsDestroyed = true;
        }
    }
}
