/*
 * Holds the per-player HUD pieces for two players and fades the whole player canvas in or out in
 * 0.3 seconds on unscaled time. The getters map player ID 0 to P1 and any other ID to P2.
 */
using DG.Tweening;
using ProjectStar;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class PlayerUICanvasBehaviour : MonoBehaviour
{
    public Animator P1HUDAnimator;
    public Animator P2HUDAnimator;

    public PlayerHealthHUD P1Health;
    public PlayerHealthHUD P2Health;

    public ManaBarBehaviour p1ManaBar;
    public ManaBarBehaviour p2ManaBar;

    public RectTransform canvasRectTransform;
    public CanvasGroup canvasGroup;
    
    public Transform bossHPGroup;
    
    public TextMeshProUGUI FPSCounterGroup;
    
    public void FadeOut()
    {
        canvasGroup.DOKill();
        canvasGroup
            .DOFade(0f, 0.3f)
            .SetUpdate(true);
    }

    public void FadeIn()
    {
        canvasGroup.DOKill();
        canvasGroup
            .DOFade(1f, 0.3f)
            .SetUpdate(true);
    }

    public void UpdateDisplayState(GameEntity playerEntity, int playerID)
    {
        bool playerExists = (playerEntity != null);
        // True only when the player entity exists and is not inside the ship.
        bool showPlayerUI = !(playerEntity != null && playerEntity.isInShip) && playerExists;

        // P1's health HUD is toggled whether or not the player exists. IDs other than 0 and 1
        // change nothing.
        if (playerID == 0) // P1 HUD
        {
            P1Health.Toggle(showPlayerUI);
        }
        else if (playerID == 1)
        {
            if (!playerExists)
            {
                // A missing P2 goes through HideCanvasIfVisible rather than Toggle(false).
                P2Health.HideCanvasIfVisible();
            }
            else
            {
                P2Health.Toggle(showPlayerUI);
            }
        }
    }

    public PlayerHealthHUD GetPlayerHealthHUD(int playerID)
    {
        return (playerID == 0) ? P1Health : P2Health;
    }

    public ManaBarBehaviour GetPlayerManaBar(int playerID)
    {
        return (playerID == 0) ? p1ManaBar : p2ManaBar;
    }
}
