/*
 * Mana bar made of a row of crystals, each holding Constants.ManaPerManaCrystal mana. A crystal's
 * share is the total minus the mana of all crystals before it, so crystals get values that can be
 * negative or above a full crystal. Drops and direct updates set every crystal at once, while
 * gains fill crystals one after another through completion callbacks. OnMaxManaChanged shows only
 * the crystals that max mana covers, and PlayNotEnoughManaEffect shakes, punches and tints every
 * crystal.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ManaBarBehaviour :MonoBehaviour {
    [SerializeField] List<ManaCrystalBehaviour> manaCrystals;
    
    public void UpdateMana(int newValue) {
        for (int i = 0; i < manaCrystals.Count; i++) {
            manaCrystals[i].SetFill(GetCrystalTargetMana(i, newValue), false);
        }
    }
    
    public void OnManaChanged(int prevValue, int newValue) {
        if (newValue <= prevValue) {
            for (int i = 0; i < manaCrystals.Count; i++) {
                manaCrystals[i].SetFillImmediate(GetCrystalTargetMana(i, newValue));
            }
        }
        else {
            // Filling starts at the crystal that holds prevValue; with 100 per crystal, prevValue
            // 250 gives index 2.
            int index = prevValue / Constants.ManaPerManaCrystal;
            float fillSpeed = (newValue - prevValue) * Constants.ManaPerManaCrystalReciprocal;
            // Speed-based fill rate equal to the gain in crystals, floored at 3: with 100 per
            // crystal a gain of 50 gives 3 and a gain of 500 gives 5.
            fillSpeed = Mathf.Max(3, fillSpeed);
            RecursiveFillCrystal(index, newValue, fillSpeed);
        }
    }

    public void OnMaxManaChanged(int newValue) {
        // With 100 per crystal, a max of 300 gives index 2, so crystals 0 to 2 stay active;
        // Mathf.Max keeps crystal 0 active even below one crystal's worth.
        int recommendedActiveCrystalIndexStart = newValue / Constants.ManaPerManaCrystal - 1;
        recommendedActiveCrystalIndexStart = Mathf.Max(0, recommendedActiveCrystalIndexStart);
            
        for (int i = 0; i < manaCrystals.Count; i++) {
            var manaCrystal = manaCrystals[i];
            bool disabled = i > recommendedActiveCrystalIndexStart;
            manaCrystal.gameObject.SetActive(!disabled);
            manaCrystal.animationRef.enabled = !disabled;
        }
    }

    void RecursiveFillCrystal(int index, int totalMana, float fillSpeed) {
        var curr = manaCrystals[index];
        var currTargetMana = GetCrystalTargetMana(index,  totalMana);
        // The chain stops at the first crystal whose share is under 100, which is not full, or at
        // the last crystal.
        bool isLastCrystal = currTargetMana < 100 || index == manaCrystals.Count - 1;
        
        manaCrystals[index].SetFill(GetCrystalTargetMana(index,  totalMana), fillSpeed, true, () => {
            if (!isLastCrystal) {
                RecursiveFillCrystal(index + 1, totalMana, fillSpeed);
            }
        });
    }
    
    public void TintCrystalsAtManaVal(int mana, float duration, Color color) {
        GetManaCrystalAtManaVal(mana).TintOverlayCrystal(duration, color);
    }

    int GetCrystalTargetMana( int crystalIndex, int totalMana) {
        int prevTotalMana = crystalIndex * Constants.ManaPerManaCrystal;
        var value = (totalMana - prevTotalMana);
        return value;
    }

    ManaCrystalBehaviour GetManaCrystalAtManaVal(int mana) {
        // Clamped so mana beyond the bar maps to the last crystal.
        return manaCrystals[Mathf.Min(mana / Constants.ManaPerManaCrystal, manaCrystals.Count - 1)];
    }
    
    void TestUpdateManaBar(int from, int to) {
        OnManaChanged(from, to);
    }

    public void PlayNotEnoughManaEffect() {
        DG.Tweening.DOTween.Kill(this, true);

        var targetColor = GameConfig.Instance.development.outOfManaCrystalTintColor; 
        var tintDuration = GameConfig.Instance.development.outOfManaCrystalTintDuration; 
        foreach (var crystal in this.manaCrystals) {
            var t = crystal.transform as RectTransform;
            // Completing earlier tweens on each crystal first keeps repeated effects from stacking
            // offsets and scale.
            DOTween.Kill(t, true);
            t.DOShakeAnchorPos(tintDuration, 18, randomnessMode:ShakeRandomnessMode.Full);
            t.DOPunchScale(new Vector3(0.15f, 0.15f, 0.15f), tintDuration);
            crystal.TintOverlayCrystal(tintDuration, targetColor);
        }
    }
}
