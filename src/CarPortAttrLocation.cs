using UnityEngine;

/// <summary>
/// Car port attribute location.
/// </summary>
public class CarPortAttrLocation : MonoBehaviour
{
    public GameObject cnObj;
    public GameObject enObj;

    // Use this for initialization
    void Start()
    {
        // Only the exact Chinese language string shows the Chinese layout. Every other language
        // falls back to the English one.
        cnObj.SetActive(Localization.language == SystemLanguage.Chinese.ToString() ? true : false);
        enObj.SetActive(Localization.language == SystemLanguage.Chinese.ToString() ? false : true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
