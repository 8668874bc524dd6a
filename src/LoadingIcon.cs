/*
 * Spinning loading indicator: enabling the object starts an endless linear rotation tween tagged
 * with the instance ID, so Show and OnDisable can kill it by that ID.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingIcon : MonoBehaviour {
    public float rotDuration = 1f;
    public float rotAngle = 10f;
    Image targetImage;

    void Awake() {
        this.targetImage = GetComponent<Image>();
    }

    void OnEnable() {
        Show();
    }

    void OnDisable() {
        DOTween.Kill(GetInstanceID());
    }

    public void SetColor(Color color) {
        this.targetImage.color = color;
    }

    public void Show() {
        var id = GetInstanceID();
        DOTween.Kill(id);

        // Incremental loops add 200 degrees every rotDuration, and SetUpdate(true) runs the tween
        // on unscaled time so it keeps spinning when timeScale is 0.
        this.targetImage.transform.DORotate(new Vector3(0, 0, 200), this.rotDuration, RotateMode.Fast).SetRelative().SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental).SetUpdate(true).SetId(id);
        this.targetImage.transform.localScale = new Vector3(1, 1, 1);
    }
}
