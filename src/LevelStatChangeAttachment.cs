/*
 * Shows a new stat value with an arrow icon. Equal or higher values use incrementColor with no
 * rotation, lower values use decrementColor with the icon turned 180 degrees, and the text takes
 * the icon's colour.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LevelStatChangeAttachment : MonoBehaviour {
    public Color incrementColor;
    public Color decrementColor;

    public TextMeshProUGUI value;
    public Image changeIcon;

    public void Show(int originalValue, int newValue) {
        this.value.text = newValue.ToString();

        bool increment = newValue >= originalValue;
        this.changeIcon.color = increment ? this.incrementColor : this.decrementColor;
        float rot = increment ? 0 : 180;

        this.changeIcon.transform.localRotation = Quaternion.Euler(0, 0, rot);
        this.value.color = this.changeIcon.color;
    }

}
