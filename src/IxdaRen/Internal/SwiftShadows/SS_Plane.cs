/*
 * A plane is stored as a normal and a signed offset d = -dot(normal, point), so a point x on it
 * satisfies dot(normal, x) + d = 0. Raycast solves that equation for the ray parameter. It reports
 * false when the ray is nearly parallel (|dot| under 0.00001) or when the hit lies at or behind
 * the origin.
 */
using UnityEngine;

namespace IxdaRen.Internal.SwiftShadows {
	public struct SS_Plane {
		private Vector3 _normal;
		private float _distance;

		public void SetNormalAndPosition(Vector3 normal, Vector3 point) {
			_normal = normal;
			_distance = -Vector3.Dot(normal, point);
		}

		public bool Raycast(ref SS_Ray ray, out float enter) {
			float VdotA = Vector3.Dot(ray.direction, _normal);
			float NdotO = -Vector3.Dot(ray.origin, _normal) - _distance;

			if (VdotA < 0.00001f && VdotA > -0.00001f) {
				enter = 0;
				return false;
			}

			// Example: normal (0,1,0) through (0,2,0) gives distance -2; a ray from (0,5,0)
			// heading (0,-1,0) gives -3 / -1 = 3, so it hits.
			enter = NdotO / VdotA;
			return enter > 0.0f;
		}
	}
}
