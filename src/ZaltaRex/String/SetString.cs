/*
 * String extension helpers that wrap text in rich-text color and size tags, turn a fraction into a
 * percent, rewrite share links into direct download links, and set or append text on a UI Text.
 * The sponsor and version downloads call ChangeDownloadUrl before fetching.
 */
using UnityEngine.UI;

namespace ZaltaRex.String {
    public static class SetString {
        private const string cutSwitchStr = "file/d/";
        private const string pasteSwitchStr = "uc?export=download&id=";
        private const string clearStr = "/view?usp=sharing";

        /// <summary>
        /// An enum value without a case here returns the content unchanged.
        /// </summary>
        public static string Color(this string content, EColor value) {
            switch (value) {
                case EColor.White: return string.Format("<color=#FFFFFF>{0}</color>", content);
                case EColor.Red: return string.Format("<color=#FF0000>{0}</color>", content);
                case EColor.Yellow: return string.Format("<color=#FFFF00>{0}</color>", content);
                case EColor.Blue: return string.Format("<color=#0000FF>{0}</color>", content);
                case EColor.Green: return string.Format("<color=#00FF00>{0}</color>", content);

                case EColor.Gray: return string.Format("<color=#666666>{0}</color>", content);
                case EColor.Black: return string.Format("<color=#000000>{0}</color>", content);
            }

            return content;
        }

        /// <summary>
        /// hex goes in as is after the #, so pass it without one, for example "FF8800".
        /// </summary>
        public static string Color(this string content, string hex) {
            return string.Format("<color=#" + hex + ">{0}</color>", content);
        }

        public static string Size(this string content, int size) {
            return "<size=" + size + ">" + content + "</size>";
        }

        /// <summary>
        /// Multiplies by 100 overall: 0.25 gives 25.
        /// </summary>
        public static float ToPercentage(this float value) {
            return value * 10000 / 100;
        }

        /// <summary>
        /// Swaps the share-link path segment for the direct download query and removes the trailing
        /// view suffix; a URL without these pieces comes back unchanged.
        /// </summary>
        public static string ChangeDownloadUrl(this string url) {
            return url.Replace(cutSwitchStr, pasteSwitchStr).Replace(clearStr, string.Empty);
        }

        public static void Clear(this Text text) {
            text.text = string.Empty;
        }

        public static void Set(this Text text, string str) {
            text.text = str;
        }

        public static void Add(this Text text, string str) {
            text.text += str;
        }

        /// <summary>
        /// Adds rowMax line breaks before str; zero or a negative rowMax adds none.
        /// </summary>
        public static void Add(this Text text, string str, int rowMax) {
            for (int i = 0; i < rowMax; i++)
                text.text += "\n";

            text.text += str;
        }
    }
}
