/*
 * Sets a sibling UI Text's string once, at start, to the Chinese or English value matching the
 * client's language setting.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class K_LanguageCtrl : MonoBehaviour
{
    public Text text;
    public string chinese;
    public string english;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void Start()
    {
        // Languages other than these two leave the text as it was.
        switch (K_ClientData.instance.language)
        {
            case Language.Chinese:
                text.text = chinese;
                break;
            case Language.English:
                text.text = english;
                break;
        }
    }
}
