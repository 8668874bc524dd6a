using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The game's sound settings: the mixer, listener ranges, dialogue beeps and the sounds that code
/// plays by name.
/// </summary>
[System.Serializable]
public class AudioConfig
{
    /// <summary>
    /// Header attributes only group fields in the Unity inspector; they have no effect at run time.
    /// </summary>
    [Header("Mixer")]
    public AudioMixer mainAudioMixer;
    public AudioMixerSnapshot defaultFilter;
    public ProjectStar.AudioFilter inventoryFilter;

    [Header("Listener")]
    public float listenerRadius;
    public float interiorListenerRadius;
    public float conversionRadius;
    /// <summary>
    /// The default runs from 1 at 0 down to 0 at 1, so an input of 0.25 evaluates to 0.75. Field
    /// initializers only seed new instances; values saved on an asset replace them.
    /// </summary>
    public AnimationCurve fallOffCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);

    [Header("Music")]
    public ProjectStar.AudioSettings title;
    public float specialAudioFadeDuration;
    public float restoreFromQuestSpecialAudioFadeDuration;

    [Header("Dialogue")]
    public float dialogBeepInterval = 0.08f;
    public int dialogCharactersPerBeep = 10;
    public bool playDialogBeepPerWord;

    [Header("Puzzle")]
    public AnimationCurve puzzleTimerAudioSampleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public float puzzleTimerSampleMaxPitch;

    [Header("Ship")]
    public float shipTiltThreshold;

    /// <summary>
    /// Registered with the sound queue at start, before anything plays them.
    /// </summary>
    public List<SoundData> commonSounds = new List<SoundData>();

    /// <summary>
    /// Each sound below is assigned in the inspector and read by field name from code. Renaming a
    /// field drops the value saved under the old name.
    /// </summary>
    [Header("Sounds")]
    public SoundData blockedHit;
    public SoundData bossDeath;
    public SoundData catnapHeal;
    public SoundData dialogueBeep;
    public SoundData dialogueNextButtonPress;
    public SoundData dungeonCompleted;
    public SoundData dungeonEnemiesFootstep;
    public SoundData dungeonEnemiesLanding;
    public SoundData dungeonFootstep;
    public SoundData dungeonLanding;
    public SoundData equipmentEquipped;
    public SoundData equipmentUnequipped;
    public SoundData equipmentUpgradeConfirmation;
    public SoundData fadeToWhiteTransition;
    public SoundData gameOver;
    public SoundData genericBossTheme;
    public SoundData getItem;
    public SoundData goldPickUp;
    public SoundData grassEnemiesFootstep;
    public SoundData grassEnemiesLanding;
    public SoundData grassFootstep;
    public SoundData grassLanding;
    public SoundData gunShoot;
    public SoundData gunShootBlank;
    public SoundData gunShootSpecial;
    public SoundData infinityTowerGameOverOverrideAudio;
    public SoundData inventoryClose;
    public SoundData inventoryOpen;
    public SoundData levelUp;
    public SoundData manaCrystalFilledSFX;
    public SoundData mapMarkerPlaced;
    public SoundData mapMarkerRemoved;
    public SoundData monsterCaptureEnd;
    public SoundData monsterCaptureStart;
    public SoundData monsterDeath;
    public SoundData monsterDeathHit;
    public SoundData monsterHit;
    public SoundData newGamePlusUnlockedSplashChime;
    public SoundData newPlayerJoinSFX;
    public SoundData noMana;
    public SoundData projectileExplode;
    public SoundData puzzleReset;
    public SoundData puzzleTimer;
    public SoundData revive;
    public SoundData shipCollision;
    public SoundData shipCreaking;
    public SoundData shipDestroyed;
    public SoundData shipDisembark;
    public SoundData shipEmbark;
    public SoundData shipEnemiesCannonFire;
    public SoundData shipEnemiesGetHit;
    public SoundData shipGetHit;
    public SoundData shipHide;
    public SoundData shipItemEquipped;
    public SoundData shipItemUnequipped;
    public SoundData shipRepair;
    public SoundData shipSailing;
    public SoundData shipSailingBoost;
    public SoundData shipShow;
    public SoundData shipSummon;
    public SoundData spellEquipped;
    public SoundData spellUnequipped;
    public SoundData spellUpgradeConfirmation;
    public SoundData startGameSFX;
    public SoundData uiButtonDisabled;
    public SoundData uiButtonHover;
    public SoundData uiButtonSelect;
    public SoundData uiButtonSelectHeld;
    public SoundData uniqueChestPlundered;
    public SoundData waterFootstep;
    public SoundData waterSplash;
    public SoundData waterWalkingFootstep;
    public SoundData weakMonsterHit;
    public SoundData weaponSwap;
    public SoundData woodEnemiesFootstep;
    public SoundData woodEnemiesLanding;
    public SoundData woodFootstep;
    public SoundData woodLanding;
    public SoundData worldUIButtonPress;
}
