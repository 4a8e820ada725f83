public class LanguageController
{
    //取得目前語言的文字 (K_LanguageTextLibrary)
    public static string GetText(string key, int id)
    {
        string[,] text = K_LanguageTextLibrary.text;

        for (int i = 0; i < text.GetLength(0); i++)
        {
            if (text[i, 0] == key)
                return text[i, 1 + (int)K_ClientData.instance.language];
        }

        return key;
    }
}
