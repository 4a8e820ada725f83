/*
 * Shows an integer as digit sprites indexed 0 to 9, filling Images from the last digit: for 47,
 * Image 0 shows 7, Image 1 shows 4, and later Images are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class K_SpriteText : MonoBehaviour {
    public Image[] image;
    public Sprite[] sprite = new Sprite[10];

    public void SetText(int value) {
        string content = value.ToString();
        int lenth = content.Length;

        int index = lenth - 1;
        for (int i = 0; i < image.Length; i++) {
            image[i].enabled = i < lenth;
            if (image[i].enabled) {
                int tempValue = int.Parse(content[index].ToString());
                image[i].sprite = sprite[tempValue];
            }
            index--;
        }
    }
}
