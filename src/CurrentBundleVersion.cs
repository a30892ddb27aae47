/*
 * Holds the bundle version string as one static read-only value.
 */
using UnityEngine;

public static class CurrentBundleVersion {
	public static readonly string version = "1.1.0";
}
