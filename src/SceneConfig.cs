/*
 * Awake copies the scene list set in the Inspector into a static field, so other code can read
 * scene unlock data without a reference to this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneConfig : MonoBehaviour {
	public static List<SceneProperty> scenePropertys;
	public List<SceneProperty> _scenePropertys;
	void Awake() {
		scenePropertys = _scenePropertys;
	}
}
/// <summary>
/// Serializable so Unity can show and edit each entry in the Inspector list.
/// </summary>
[System.Serializable]
public class SceneProperty {
	public string name;
	public MoneyType unLockMoneyType;			//消费货币类型
	public int unLockPrice;
};
