/*
 * Static read-only tuning values shared by gameplay scripts: one count and four refresh or density
 * intervals.
 */
using UnityEngine;

public class Constant : MonoBehaviour {
	public static readonly int OVERTAKE_CAR = 30;
	public static readonly float ITEM_REFRESH_TIME = 17;
	public static readonly float BLOCK_REFRESH_TIME = 15;
	public static readonly float CAR_DENSITY_TIME = 20;
	public static readonly float GOLD_REFRESH_TIME = 30;

}
