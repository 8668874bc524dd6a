/*
 * Skin with main and shadow renderers; it disables itself on Awake and its swap does nothing.
 */
using UnityEngine;

public class TrapSkin : BaseSkin {
    public SpriteRenderer main;
    public SpriteRenderer shadow;
    void Awake() {
        this.enabled = false;
    }


    protected override void SwapSkin(ZoneType zone, Material targetMat) {
        
    }
}
