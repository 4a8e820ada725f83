using UnityEngine.UI;

public class LanguageThis
{
    //設定文字為目前語言
    public static void SetLanguageZaltaRexText(Text text, string key, int id)
    {
        text.text = LanguageController.GetText(key, id);
    }
}
