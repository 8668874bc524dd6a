/*
 * A single pickup row. Show fills the name and a level line, then plays a DOTween sequence that
 * slides in from introShiftX to the left of its slot while fading in, waits displayDuration and
 * calls Hide. Hide fades out or cuts instantly, clears isPopulated, deactivates the object and
 * dispatches onHideEvent, which the controller uses to drop the row from its display list.
 */
using DG.Tweening;
using ProjectStar.Localization;
using Sigtrap.Relays;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryPickupUIElement : MonoBehaviour {
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI level;
    public Image itemIcon;

    public float displayDuration;
    public float fadeDuration = 0.35f;
    public float introShiftX;

    public CanvasGroup canvasGroup;

    public Relay<InventoryPickupUIElement> onHideEvent = new Relay<InventoryPickupUIElement>();
    public bool isPopulated {
        get;
        private set;
    }

    [TextArea]
    public string levelTextHTMLHeader;

    public void Show(string itemName, string itemNameTerm, int prevLevel, int newLevel, Sprite itemIcon, Vector2 finalPos) {
        this.itemName.SetLocalizedText(itemNameTerm, itemName);

        var levelStr = new StringBuilder();
        levelStr.Append(LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.LEVEL, "Level"));
        levelStr.Append(" ");

        // Traces: prevLevel 0 and newLevel 3 give "Level 3"; prevLevel 2 and newLevel 3 give
        // "Level 2 " + header + " 3"; equal levels give only "Level 2 ".
        if (prevLevel > 0) {
            levelStr.Append(prevLevel);
            levelStr.Append(" ");

            if (newLevel != prevLevel) {
                levelStr.Append(this.levelTextHTMLHeader);
                levelStr.Append(" ");
            }
        }

        if (newLevel != prevLevel) {
            levelStr.Append(newLevel);
        }

        this.level.text = levelStr.ToString();

        this.itemIcon.sprite = itemIcon;

        // The sequence is tagged with the instance ID, so this Kill and the one in Hide cancel a
        // pending sequence, including its auto-hide callback, before anything restarts.
        DOTween.Kill(GetInstanceID());
        canvasGroup.DOKill();
        canvasGroup.alpha = 0;

        var seq = DOTween.Sequence();
        seq.SetId(GetInstanceID());

        var rt = GetComponent<RectTransform>();
        rt.anchoredPosition = finalPos - new Vector2(this.introShiftX, 0);
        seq.Append(rt.DOAnchorPos(finalPos, this.fadeDuration));
        seq.Join(canvasGroup.DOFade(1, this.fadeDuration));

        seq.AppendInterval(this.displayDuration);
        seq.AppendCallback(() => {
            this.Hide();
        });

        // Set at once so the controller's search for a free element skips this one.
        isPopulated = true;

        base.gameObject.SetActive(true);
    }

    public void Hide(bool anim = true) {
        DOTween.Kill(GetInstanceID());
        canvasGroup.DOKill();

        if (anim) {
            // In the animated path the element stays populated until the fade completes, so it
            // cannot be reused mid-fade.
            canvasGroup.DOFade(0, this.fadeDuration).OnComplete(() => {
                isPopulated = false;
                base.gameObject.SetActive(false);
                onHideEvent?.Dispatch(this);
            });
        } else {
            canvasGroup.alpha = 0;

            isPopulated = false;
            base.gameObject.SetActive(false);

            onHideEvent?.Dispatch(this);
        }
    }
}
