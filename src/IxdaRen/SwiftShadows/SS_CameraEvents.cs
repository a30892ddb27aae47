/*
 * Forwards each pre-cull of the attached camera to the SS_ShadowManager singleton, and skips this
 * once the manager reports it is destroyed.
 */
using UnityEngine;

namespace IxdaRen.SwiftShadows {
	public class SS_CameraEvents : MonoBehaviour {
		private Camera _camera;

		void Start() {
			_camera = gameObject.GetComponent<Camera>();
		}

		void OnPreCull() {
			if (!SS_ShadowManager.IsDestroyed) {
				SS_ShadowManager.Instance.OnCameraPreCull(_camera);
			}
		}
	}
}
