/*
 * Maps each game component kind to a fixed integer index, and through two parallel arrays maps
 * that index to a display string and a System.Type. The constants run without gaps from 0 to 400.
 * For any constant k, componentNames[k] holds the same text as the constant's identifier and
 * componentTypes[k] holds the matching component type, so one int reaches both. TotalComponents is
 * one past the highest index and equals the length of each array. Nothing is computed at run time:
 * static initializers fill both arrays, and correctness rests only on the three lists staying
 * aligned position by position.
 */
using ProjectStar;
using Core;
/// <summary>
/// Static holder with no instances, so callers read everything as GameComponentsLookup.Member. The
/// typeof entries bind to types reached through the ProjectStar and Core using directives or the
/// global namespace. If a type with the same simple name appears in both namespaces, the reference
/// becomes ambiguous and the file stops compiling. In that case the entry needs a
/// namespace-qualified name, and its position in the array must not change.
/// </summary>
public static class GameComponentsLookup {

    /// <summary>
    /// Index 0 opens a run with no gaps up to XAxisOnly at 400, so every value from 0 to 400 names
    /// exactly one component and can index either array directly. Traced here: componentNames[0] is
    /// "ActiveScreenEffectPlayer" and componentTypes[0] is
    /// typeof(ActiveScreenEffectPlayerComponent). Starting anywhere but 0, or skipping a number,
    /// would shift every later pairing by one slot.
    /// </summary>
    public const int ActiveScreenEffectPlayer = 0;
    /// <summary>
    /// These are const fields, so the C# compiler copies each number into every place that reads
    /// it. Code built against an earlier numbering keeps the old number until it is recompiled.
    /// Renumbering these values and reordering the arrays must therefore go together with
    /// rebuilding every user, or that user's index will point at a different component.
    /// </summary>
    public const int ActiveWeaponChangedEvent = 1;
    public const int AddPlayerEvent = 2;
    public const int AdvancedStatModifiers = 3;
    public const int AgentDestination = 4;
    public const int AgentPreviousDestination = 5;
    public const int AnchorPosOffset = 6;
    public const int AngleOffset = 7;
    public const int Animation = 8;
    public const int AnimationDone = 9;
    public const int AnimationFlags = 10;
    public const int AnimationProgress = 11;
    public const int Animator = 12;
    public const int AnyActiveWeaponChangedEventListener = 13;
    public const int AnyShipEnterBlockedListener = 14;
    public const int AnyShipEnterBlockedRemovedListener = 15;
    public const int AoeCastingHit = 16;
    public const int AoeColliderType = 17;
    public const int AoeCollision = 18;
    public const int AoeInfo = 19;
    public const int AoeTick = 20;
    public const int AoeTickingHit = 21;
    public const int ArtPrefabReference = 22;
    public const int AttachableFloat = 23;
    public const int AttachedProjectile = 24;
    /// <summary>
    /// Index 31 pairs the string "AttackReference" with typeof(AttackReference), a type that has no
    /// Component suffix. Its neighbours at 30 and 32 do carry the suffix (AttackingComponent,
    /// AttackTellViewComponent). A type therefore cannot be rebuilt from its string by appending
    /// "Component"; componentTypes is the only place the type for an index is recorded.
    /// </summary>
    public const int AttachedVfxTracker = 25;
    public const int AttackAnimation = 26;
    public const int AttackCommand = 27;
    public const int AttackDoHit = 28;
    public const int AttackEventInfo = 29;
    public const int Attacking = 30;
    public const int AttackReference = 31;
    public const int AttackTellView = 32;
    /// <summary>
    /// Another slot whose type lacks the suffix: componentNames[39] is "BossTrait" and
    /// componentTypes[39] is typeof(BossTrait). The same holds for ChargingAttack at 47. Stripping
    /// "Component" from a type name yields the string only where the suffix exists, so mapping a
    /// type back to its index is done by searching componentTypes, not by editing names.
    /// </summary>
    public const int AttackTint = 33;
    public const int AwardedQuestItems = 34;
    public const int BaseEnemyBehaviour = 35;
    public const int BehaviourTree = 36;
    public const int BlockEffectCooldown = 37;
    public const int BlockFreezeDuration = 38;
    public const int BossTrait = 39;
    public const int BurnCounter = 40;
    public const int CannonCooldown = 41;
    public const int Capsule = 42;
    public const int CharacterController = 43;
    public const int CharacterGender = 44;
    public const int ChargeAttacking = 45;
    public const int ChargeConfig = 46;
    public const int ChargingAttack = 47;
    public const int Chest = 48;
    public const int ChestInteractor = 49;
    /// <summary>
    /// Index 56 holds typeof(CombatAgentHealthUpdatedEvent) with no suffix. The similarly named
    /// PlayerShipHealthUpdatedEvent at 239 maps to typeof(PlayerShipHealthUpdatedEventComponent).
    /// Similar names do not imply the same naming of the type, so each slot's type must be checked
    /// on its own.
    /// </summary>
    public const int CollatedAoeAttacks = 50;
    public const int CollectibleCollectedEvent = 51;
    /// <summary>
    /// Slot 58 pairs "CombatAggroDuration" with typeof(CombatAggroDuration), again with no suffix.
    /// Slots 55 to 61 around it mix suffixed and unsuffixed types, and each must stay at the same
    /// position in both arrays.
    /// </summary>
    public const int CollectibleMagnetEvent = 52;
    public const int CollectibleReference = 53;
    public const int Collider = 54;
    public const int CombatAgent = 55;
    /// <summary>
    /// Culled at 62 and CulledVisuals at 63 both map to unsuffixed types of the same names. They
    /// are two separate slots, so matching a string by prefix would make "Culled" match both. Exact
    /// comparison picks 62 alone.
    /// </summary>
    public const int CombatAgentHealthUpdatedEvent = 56;
    public const int CombatAgentList = 57;
    public const int CombatAggroDuration = 58;
    public const int CombatChecked = 59;
    /// <summary>
    /// CurrentSensorRadius at 66 maps to typeof(CurrentSensorRadius), while its neighbours
    /// CurrentProjectileHitEntities at 65 and CutSceneFastForwardBlocked at 67 map to suffixed
    /// types.
    /// </summary>
    public const int CombatLog = 60;
    /// <summary>
    /// "CutSceneFastForwardBlocked" at 67 comes before "CutSceneFastForward" at 68, although a
    /// plain alphabetical sort of these strings would put the shorter one first. The numbering
    /// therefore does not follow sorted order of componentNames. Finding a name by binary search
    /// over that array would miss entries, while a linear search or the constant itself finds the
    /// right slot.
    /// </summary>
    public const int CombatProxyAgent = 61;
    /// <summary>
    /// The shorter name sits one slot after its longer relative. An edit that "tidies" the two into
    /// alphabetical order must swap both array entries as well as the two constants, or index 67
    /// would read one component's name and the other's type.
    /// </summary>
    public const int Culled = 62;
    public const int CulledVisuals = 63;
    public const int CurrentChargerAttackEntities = 64;
    public const int CurrentProjectileHitEntities = 65;
    public const int CurrentSensorRadius = 66;
    public const int CutSceneFastForwardBlocked = 67;
    public const int CutSceneFastForward = 68;
    public const int CutsceneOwner = 69;
    public const int DashAttackCounter = 70;
    public const int DashAttackUnlocked = 71;
    public const int DashAttackUnlockedCounter = 72;
    public const int DeathEventProcessed = 73;
    public const int DespawnDelay = 74;
    /// <summary>
    /// DisableHitFlash at 81 maps to an unsuffixed type of the same name. The next three slots,
    /// DockRepairBeacon at 82, DockRepair at 83 and DockRepairOccupantsUpdatedEvent at 84, show the
    /// same two quirks as before: the shorter name follows the longer one, and slot 84's type has
    /// no suffix.
    /// </summary>
    public const int DestinationRelay = 75;
    /// <summary>
    /// "DockRepairBeacon" at 82 precedes "DockRepair" at 83. This is the same ordering seen at 67
    /// and 68, so neighbouring names cannot be used to predict where a new entry would fall.
    /// </summary>
    public const int Destroyed = 76;
    public const int Destructible = 77;
    public const int DestructibleFX = 78;
    /// <summary>
    /// "EnemyAllegiance" at 85 precedes "Enemy" at 86, with EnemyOwnedProxy at 87 and
    /// EnemyShipBehaviour at 88 after it. A lookup by the exact string "Enemy" returns 86. A check
    /// such as StartsWith("Enemy") would accept all four slots.
    /// </summary>
    public const int DialogueSpeaker = 79;
    public const int Direction = 80;
    public const int DisableHitFlash = 81;
    public const int DockRepairBeacon = 82;
    /// <summary>
    /// EquipItemCommand at 89 maps to an unsuffixed type, as does UnequipItemCommand at 381. Both
    /// sit among suffixed neighbours, so their entries in componentTypes must keep the bare names.
    /// </summary>
    public const int DockRepair = 83;
    public const int DockRepairOccupantsUpdatedEvent = 84;
    /// <summary>
    /// "Equipment" at 91 comes after "EquipmentChangedEvent" at 90 and before EquipmentEffects at
    /// 92. The bare name again lands inside its family rather than at the head of it.
    /// </summary>
    public const int EnemyAllegiance = 85;
    public const int Enemy = 86;
    public const int EnemyOwnedProxy = 87;
    public const int EnemyShipBehaviour = 88;
    public const int EquipItemCommand = 89;
    public const int EquipmentChangedEvent = 90;
    public const int Equipment = 91;
    public const int EquipmentEffects = 92;
    /// <summary>
    /// From 99 to 111 several slots use unsuffixed types: FacePlayerWhenFlee (99), FinalPoint
    /// (102), Fleeing (104), FleeingDistanceFromTarget (105), FlyingTrait (108) and FreezeFacing
    /// (111). The slots between them, such as Facing (100) and FadeDuration (101), use Component
    /// types.
    /// </summary>
    public const int EquipmentItemData = 93;
    public const int EquipmentUpgradeShopInteractable = 94;
    public const int EquippedItems = 95;
    public const int EquippedPlayerShipSpells = 96;
    public const int EquippedShipBlueprints = 97;
    /// <summary>
    /// Fleeing at 104 and FleeingDistanceFromTarget at 105 are separate slots whose types both
    /// match their strings exactly. Fleeing is a prefix of its neighbour, so only an exact
    /// comparison separates them.
    /// </summary>
    public const int EquippedSpells = 98;
    public const int FacePlayerWhenFlee = 99;
    public const int Facing = 100;
    public const int FadeDuration = 101;
    public const int FinalPoint = 102;
    public const int FiringPoint = 103;
    public const int Fleeing = 104;
    public const int FleeingDistanceFromTarget = 105;
    public const int FloatBlocked = 106;
    public const int FloatTransitionEvent = 107;
    public const int FlyingTrait = 108;
    public const int Foam = 109;
    /// <summary>
    /// The string and the type at this slot share the same spelling, "GameDifficultyHeathModifier"
    /// and GameDifficultyHeathModifierComponent. A lookup by string must use the text as written
    /// here, or it will not match.
    /// </summary>
    public const int Following = 110;
    public const int FreezeFacing = 111;
    public const int FSMInteractable = 112;
    public const int GameDestroyedListener = 113;
    public const int GameDifficulty = 114;
    public const int GameDifficultyDamageModifier = 115;
    /// <summary>
    /// GunAmmo at 122 through GunReloadTimer at 126 form five consecutive slots. Each has its own
    /// index, so code that walks a range such as 122 to 126 depends on no entry being inserted
    /// between them.
    /// </summary>
    public const int GameDifficultyHeathModifier = 116;
    public const int GameEntityId = 117;
    public const int GameOverEvent = 118;
    public const int GameOverNoSaveOverride = 119;
    public const int GlobalInteractBlocked = 120;
    public const int GraphicObjContainer = 121;
    public const int GunAmmo = 122;
    public const int GunReload = 123;
    /// <summary>
    /// Worked pairing: componentNames[130] is "Health" and componentTypes[130] is
    /// typeof(HealthComponent). HealthRegenTickCounter at 131 and HealthStat at 132 are separate
    /// slots, so an exact match on "Health" yields 130 and nothing else.
    /// </summary>
    public const int GunReloadProgress = 124;
    public const int GunReloadProgressListener = 125;
    public const int GunReloadTimer = 126;
    public const int HealCompletedEvent = 127;
    public const int Healer = 128;
    public const int HealStartedEvent = 129;
    public const int Health = 130;
    /// <summary>
    /// "Id" at 137 is distinct from GameEntityId at 117 and PlayerId at 230. Array.IndexOf on
    /// componentNames compares whole strings, so "Id" resolves to 137 even though other names
    /// contain those letters.
    /// </summary>
    public const int HealthRegenTickCounter = 131;
    public const int HealthStat = 132;
    /// <summary>
    /// "Inactive" at 139 and "InActiveTrap" at 140 differ in the case of one letter as well as in
    /// length. Default string equality in .NET is ordinal and case-sensitive, so "InActive" would
    /// match neither entry.
    /// </summary>
    public const int HitStop = 133;
    public const int HitStopEvent = 134;
    public const int HitTarget = 135;
    public const int HomingAroundSource = 136;
    public const int Id = 137;
    public const int IFrame = 138;
    public const int Inactive = 139;
    public const int InActiveTrap = 140;
    public const int InCombatMode = 141;
    public const int InCutscene = 142;
    public const int Infinity = 143;
    public const int InfinityTowerTimer = 144;
    public const int InHealRegion = 145;
    public const int InitialDirection = 146;
    public const int InitialPosition = 147;
    public const int InPotentialHealRegion = 148;
    public const int InputStateCommand = 149;
    public const int InShip = 150;
    public const int InstancePortal = 151;
    public const int IntCounter = 152;
    public const int Interactable = 153;
    public const int InteractableFailInteractableEvent = 154;
    public const int InteractableFailValidateEvent = 155;
    public const int InteractableStatus = 156;
    public const int InteractableStatusUpdatedEvent = 157;
    public const int InteractableTriggeredTargetEntitiesUpdatedEvent = 158;
    public const int InteractBlocked = 159;
    /// <summary>
    /// Invincible at 166 and Invulnerable at 168 are different slots, with InvisibleWall at 167
    /// between them. Each has its own type, InvincibleComponent and InvulnerableComponent.
    /// </summary>
    public const int InteractCommand = 160;
    public const int InteractCommandUpdate = 161;
    public const int InteractLookAt = 162;
    /// <summary>
    /// The strings "inWall" (169) and "inWater" (170) begin with a lowercase letter, and the types
    /// keep it (inWallComponent, inWaterComponent). Ordinal string order would place lowercase
    /// after every uppercase name. Here the two sit between Invulnerable and JustSpawned, which is
    /// a further sign that the indexes are not an ordinal sort of componentNames.
    /// </summary>
    public const int InventoryCommand = 163;
    public const int InventoryLevel = 164;
    public const int InventorySpellInfo = 165;
    public const int Invincible = 166;
    public const int InvisibleWall = 167;
    public const int Invulnerable = 168;
    public const int inWall = 169;
    public const int inWater = 170;
    public const int JustSpawned = 171;
    public const int Killed = 172;
    public const int KilledListener = 173;
    public const int KnockbackMultiplier = 174;
    public const int LastBoss = 175;
    public const int LastSeenDuration = 176;
    public const int LatestInfinityTowerClearedWave = 177;
    public const int Lifetime = 178;
    public const int LifetimeTarget = 179;
    public const int LocationData = 180;
    public const int LootDropEvent = 181;
    public const int LootDropLevel = 182;
    public const int LootMagnet = 183;
    public const int LootMultiplier = 184;
    /// <summary>
    /// "Mana" at 191 follows "ManaBar" at 190, the same longer-before-shorter placement seen
    /// elsewhere. Mana's type is ManaComponent and ManaBar's is ManaBarComponent.
    /// </summary>
    public const int LootTable = 185;
    public const int LootTimer = 186;
    public const int MagicMirrorEquippedItems = 187;
    public const int MagicStat = 188;
    public const int MainSprite = 189;
    public const int ManaBar = 190;
    public const int Mana = 191;
    public const int MapIconDisplayLink = 192;
    /// <summary>
    /// "Monster" at 199 sits after MonsterBehaviour (197) and MonsterCaptured (198) and before
    /// MonsterDetector (200). The eight Monster-prefixed slots from 197 to 204 each have their own
    /// index.
    /// </summary>
    public const int MapMarkerWorld = 193;
    public const int MapMarkerWorldIndex = 194;
    public const int MaxMoveSpeed = 195;
    /// <summary>
    /// MonsterDetectorRequestor at 202 maps to an unsuffixed type. MonsterDetectorInfo at 201 and
    /// MonsterDetectorResultInfo at 203 map to Component types, so the naming of a family's types
    /// is not uniform.
    /// </summary>
    public const int MeleeAttackCommand = 196;
    public const int MonsterBehaviour = 197;
    public const int MonsterCaptured = 198;
    public const int Monster = 199;
    public const int MonsterDetector = 200;
    /// <summary>
    /// NavAgentTarget at 207 and NavPath at 209 map to unsuffixed types, while NavMeshAgent at 208
    /// between them maps to NavMeshAgentComponent.
    /// </summary>
    public const int MonsterDetectorInfo = 201;
    public const int MonsterDetectorRequestor = 202;
    public const int MonsterDetectorResultInfo = 203;
    public const int MonsterTrait = 204;
    public const int MoveSpeed = 205;
    public const int Moving = 206;
    public const int NavAgentTarget = 207;
    public const int NavMeshAgent = 208;
    public const int NavPath = 209;
    public const int NotEnoughGunAmmoEvent = 210;
    public const int NotEnoughGunAmmoEventListener = 211;
    public const int NPC = 212;
    public const int ObjectiveInteractor = 213;
    public const int OnDeathAnimCompleteEvent = 214;
    public const int OnDeathEvent = 215;
    public const int OnHitIFrameData = 216;
    public const int OnReviveCallback = 217;
    public const int OriginalLocalScale = 218;
    public const int OriginalNavMeshSpeed = 219;
    public const int OverlapList = 220;
    public const int OverrideCharacterGender = 221;
    public const int Owner = 222;
    public const int ParticleEffect = 223;
    /// <summary>
    /// PlayerId at 230 is followed by PlayerIdListener (231), PlayerIdReference (232) and
    /// PlayerIdRemovedListener (233). Each is its own slot with its own Component type, and prefix
    /// matching on "PlayerId" would accept all four.
    /// </summary>
    public const int PlayerAddedEvent = 224;
    public const int PlayerAllegiance = 225;
    public const int PlayerCannotBeAggroed = 226;
    public const int PlayerCharacter = 227;
    public const int PlayerControlled = 228;
    public const int PlayerFlinching = 229;
    public const int PlayerId = 230;
    public const int PlayerIdListener = 231;
    public const int PlayerIdReference = 232;
    public const int PlayerIdRemovedListener = 233;
    public const int PlayerKilledSource = 234;
    public const int PlayerOwnedProxy = 235;
    public const int PlayerReference = 236;
    public const int PlayerRemovedEvent = 237;
    public const int PlayerShip = 238;
    public const int PlayerShipHealthUpdatedEvent = 239;
    public const int PlayerSleeping = 240;
    /// <summary>
    /// Worked pairing: componentNames[247] is "Position" and componentTypes[247] is
    /// typeof(PositionComponent). PositionAttach at 246 comes before it and PositionHistory at 248
    /// and PositionTween at 249 after, so the bare name again sits inside its family.
    /// </summary>
    public const int PlayerSleepingSaveStone = 241;
    public const int PlayerStat = 242;
    public const int PlayerVicinity = 243;
    public const int PlayingBossDeathSlowMotion = 244;
    public const int PoolStatusTable = 245;
    public const int PositionAttach = 246;
    public const int Position = 247;
    public const int PositionHistory = 248;
    public const int PositionTween = 249;
    /// <summary>
    /// "Projectile" at 256 follows ProjectileBehaviour, ProjectileCollidable and
    /// ProjectileColliderInfo (253 to 255) and precedes ProjectileInfo at 257. Its type is
    /// ProjectileComponent.
    /// </summary>
    public const int PreviouslyRolling = 250;
    public const int PreviouslyRunning = 251;
    public const int ProcessingDestinationRelay = 252;
    public const int ProjectileBehaviour = 253;
    public const int ProjectileCollidable = 254;
    public const int ProjectileColliderInfo = 255;
    public const int Projectile = 256;
    public const int ProjectileInfo = 257;
    public const int ProjectileMovement = 258;
    public const int ProjectileReference = 259;
    public const int ProjectileVfxReference = 260;
    public const int PromptAddPlayerEvent = 261;
    /// <summary>
    /// "PuzzleAnswer" at 268 follows "PuzzleAnswerCompletedEvent" at 267, the same ordering as at
    /// 67 and 68 and at 82 and 83.
    /// </summary>
    public const int PromptRemovePlayerEvent = 262;
    public const int ProxyDontDestroyOnCutscene = 263;
    public const int ProxyTargetAllies = 264;
    public const int ProxyTargetEnemies = 265;
    public const int ProxyTargetSelf = 266;
    public const int PuzzleAnswerCompletedEvent = 267;
    public const int PuzzleAnswer = 268;
    public const int PuzzleAnswerState = 269;
    public const int PuzzleLootLocation = 270;
    public const int PuzzlePieceID = 271;
    public const int PuzzlePieceInteractedCount = 272;
    public const int PuzzlePieceInteractedEvent = 273;
    public const int QuestAutoSaveBlocked = 274;
    public const int QuestFsm = 275;
    public const int QuestFsmUpdateEveryFrame = 276;
    public const int QuestFsmUpdateNextFrame = 277;
    public const int QuestFsmUpdateThisFrame = 278;
    public const int Recovery = 279;
    public const int RemovePlayerEvent = 280;
    public const int RendererTinter = 281;
    public const int RenderTransform = 282;
    public const int RespawnPlayersEvent = 283;
    public const int RestTriggeredEvent = 284;
    public const int Revivable = 285;
    public const int ReviveBeacon = 286;
    public const int ReviveBeaconReference = 287;
    public const int ReviveEvent = 288;
    public const int Rigidbody = 289;
    public const int RollBlocked = 290;
    public const int RollCommand = 291;
    public const int RollCooldown = 292;
    public const int RollCount = 293;
    public const int Rolling = 294;
    /// <summary>
    /// ScreenEffectPlayer at 301 and ActiveScreenEffectPlayer at 0 are unrelated slots with
    /// different types. Suffix matching on "ScreenEffectPlayer" would accept both, while exact
    /// matching picks 301.
    /// </summary>
    public const int RotationTween = 295;
    public const int SaveParrotDestructibleCollider = 296;
    public const int SaveStone = 297;
    public const int SaveStoneInRange = 298;
    public const int SaveStoneUpdateEvent = 299;
    public const int ScreenEffect = 300;
    public const int ScreenEffectPlayer = 301;
    public const int SecondPlayer = 302;
    public const int SelectedTavernTalesData = 303;
    public const int SelfHealing = 304;
    public const int Shadow = 305;
    public const int ShieldBlocking = 306;
    public const int ShieldReflective = 307;
    public const int ShipBlueprintEffects = 308;
    /// <summary>
    /// "Ship" at 315 sits in the middle of the Ship-prefixed run, after ShipCannonRotationDelta at
    /// 314 and before ShipConfig at 316. Its type is ShipComponent.
    /// </summary>
    public const int ShipBlueprintItemData = 309;
    public const int ShipBlueprintsRefreshedEvent = 310;
    public const int ShipBoost = 311;
    public const int ShipCannonAttackConfig = 312;
    public const int ShipCannon = 313;
    public const int ShipCannonRotationDelta = 314;
    public const int Ship = 315;
    /// <summary>
    /// ShipExitSensorRange (322), ShipMovementPoint (325) and ShipPathAgent (327) map to unsuffixed
    /// types. Every other slot from 308 to 331 maps to a Component type.
    /// </summary>
    public const int ShipConfig = 316;
    public const int ShipDock = 317;
    public const int ShipEnterBlocked = 318;
    public const int ShipEnterCamFocusRuntimeScreenEffect = 319;
    public const int ShipEnterEvent = 320;
    public const int ShipExitEvent = 321;
    public const int ShipExitSensorRange = 322;
    public const int ShipFeedbackState = 323;
    public const int ShipInteriorEnterEvent = 324;
    public const int ShipMovementPoint = 325;
    public const int ShipPassengerUpdatedEvent = 326;
    public const int ShipPathAgent = 327;
    public const int ShipReference = 328;
    public const int ShipSailInfo = 329;
    public const int ShipSpecialAmmoCapacityUpdatedEvent = 330;
    public const int ShipSpecialAttackConfig = 331;
    public const int ShopInteractable = 332;
    public const int SideScrollingMode = 333;
    public const int SoundStatesReference = 334;
    public const int Source = 335;
    public const int SourceTransform = 336;
    public const int SpawnerOverrideDuration = 337;
    public const int SpawnTableItem = 338;
    public const int SpawnTextEvent = 339;
    public const int SpecialAudioPlay = 340;
    public const int SpeedTween = 341;
    /// <summary>
    /// Spirit at 348 maps to typeof(Spirit), and StrafeLane at 353 likewise maps to an unsuffixed
    /// type. Sprinting at 349 and StrafeMovement at 354 map to Component types.
    /// </summary>
    public const int SpellCastBlocked = 342;
    public const int SpellCommand = 343;
    public const int SpellConfig = 344;
    public const int SpellLevelConfig = 345;
    public const int SpellReference = 346;
    public const int SpellTracker = 347;
    public const int Spirit = 348;
    public const int Sprinting = 349;
    public const int StarGuide = 350;
    public const int StarGuideManager = 351;
    public const int StopAddPlayerEvent = 352;
    public const int StrafeLane = 353;
    public const int StrafeMovement = 354;
    public const int StrengthStat = 355;
    public const int SwapWeaponBlocked = 356;
    public const int SwapWeaponCommand = 357;
    public const int TakeDamageEvent = 358;
    public const int Target = 359;
    public const int TargetGroup = 360;
    public const int TargetList = 361;
    public const int TargetPosition = 362;
    public const int TargetTransform = 363;
    /// <summary>
    /// "Timer" at 370 follows "TimerCallback" at 369. Both map to Component types, TimerComponent
    /// and TimerCallbackComponent.
    /// </summary>
    public const int TeleportCallback = 364;
    public const int TerrainExploredCellsTable = 365;
    public const int Tilt = 366;
    public const int TiltSpeed = 367;
    public const int TimedBuff = 368;
    public const int TimerCallback = 369;
    public const int Timer = 370;
    public const int Tint = 371;
    public const int TrailRenderer = 372;
    public const int Transform = 373;
    public const int Transitioning = 374;
    public const int Trap = 375;
    public const int TriggerableInteractable = 376;
    public const int TriggerableInteractableType = 377;
    public const int TriggerHashSet = 378;
    public const int TurnSpeed = 379;
    public const int UndamageableUnit = 380;
    public const int UnequipItemCommand = 381;
    public const int UnitConfig = 382;
    public const int UnitLevel = 383;
    public const int UnlockedEquipmentList = 384;
    /// <summary>
    /// VFXFollowParent at 391 maps to an unsuffixed type, while VFXSpawnpoint at 392 maps to
    /// VFXSpawnpointComponent.
    /// </summary>
    public const int UnlockedShipBlueprints = 385;
    public const int UnlockedShipSpellTable = 386;
    public const int UnlockedSpellTable = 387;
    public const int UpdatedGunAmmo = 388;
    /// <summary>
    /// WaterTrait (395) and Waypoint (396) map to unsuffixed types, between WaterRipplesParticles
    /// (394) and WorldUIButtonAnchorPosOffset (397), which map to Component types.
    /// </summary>
    public const int UpdatedGunAmmoListener = 389;
    public const int VelocityBuffer = 390;
    public const int VFXFollowParent = 391;
    public const int VFXSpawnpoint = 392;
    public const int WallColliders = 393;
    /// <summary>
    /// Highest index. XAxisOnly is the 401st entry in each array and maps to an unsuffixed type. A
    /// new component appended after it takes 401 and requires raising TotalComponents as well.
    /// </summary>
    public const int WaterRipplesParticles = 394;
    public const int WaterTrait = 395;
    public const int Waypoint = 396;
    public const int WorldUIButtonAnchorPosOffset = 397;
    public const int WorldUIButtonAttachFlipSprite = 398;
    public const int WorldUIButtonAttachParent = 399;
    public const int XAxisOnly = 400;

    /// <summary>
    /// Equals the number of constants above: 0 through 400 gives 401. It also equals
    /// componentNames.Length and componentTypes.Length, so a loop from 0 while i &lt;
    /// TotalComponents visits every slot once and never reads past the end. Adding or removing a
    /// component means changing this number, both arrays and any renumbered constants together.
    /// Being const, it is also copied into compiled callers.
    /// </summary>
    public const int TotalComponents = 401;

    /// <summary>
    /// Names in index order, 401 strings, where position k holds the identifier of the constant
    /// whose value is k. Reading index -1 or 401 throws IndexOutOfRangeException. readonly stops
    /// the field from being reassigned, but it does not stop writes to elements, so the pairing
    /// holds only as long as no code stores into this array.
    /// </summary>
    public static readonly string[] componentNames = {
        "ActiveScreenEffectPlayer",
        "ActiveWeaponChangedEvent",
        "AddPlayerEvent",
        "AdvancedStatModifiers",
        "AgentDestination",
        "AgentPreviousDestination",
        "AnchorPosOffset",
        "AngleOffset",
        "Animation",
        "AnimationDone",
        "AnimationFlags",
        "AnimationProgress",
        "Animator",
        "AnyActiveWeaponChangedEventListener",
        "AnyShipEnterBlockedListener",
        "AnyShipEnterBlockedRemovedListener",
        "AoeCastingHit",
        "AoeColliderType",
        "AoeCollision",
        "AoeInfo",
        "AoeTick",
        "AoeTickingHit",
        "ArtPrefabReference",
        "AttachableFloat",
        "AttachedProjectile",
        "AttachedVfxTracker",
        "AttackAnimation",
        "AttackCommand",
        "AttackDoHit",
        "AttackEventInfo",
        "Attacking",
        "AttackReference",
        "AttackTellView",
        "AttackTint",
        "AwardedQuestItems",
        "BaseEnemyBehaviour",
        "BehaviourTree",
        "BlockEffectCooldown",
        "BlockFreezeDuration",
        "BossTrait",
        "BurnCounter",
        "CannonCooldown",
        "Capsule",
        "CharacterController",
        "CharacterGender",
        "ChargeAttacking",
        "ChargeConfig",
        "ChargingAttack",
        "Chest",
        "ChestInteractor",
        "CollatedAoeAttacks",
        "CollectibleCollectedEvent",
        "CollectibleMagnetEvent",
        "CollectibleReference",
        "Collider",
        "CombatAgent",
        "CombatAgentHealthUpdatedEvent",
        "CombatAgentList",
        "CombatAggroDuration",
        "CombatChecked",
        "CombatLog",
        "CombatProxyAgent",
        "Culled",
        "CulledVisuals",
        "CurrentChargerAttackEntities",
        "CurrentProjectileHitEntities",
        "CurrentSensorRadius",
        "CutSceneFastForwardBlocked",
        "CutSceneFastForward",
        "CutsceneOwner",
        "DashAttackCounter",
        "DashAttackUnlocked",
        "DashAttackUnlockedCounter",
        "DeathEventProcessed",
        "DespawnDelay",
        "DestinationRelay",
        "Destroyed",
        "Destructible",
        "DestructibleFX",
        "DialogueSpeaker",
        "Direction",
        "DisableHitFlash",
        "DockRepairBeacon",
        "DockRepair",
        "DockRepairOccupantsUpdatedEvent",
        "EnemyAllegiance",
        "Enemy",
        "EnemyOwnedProxy",
        "EnemyShipBehaviour",
        "EquipItemCommand",
        "EquipmentChangedEvent",
        "Equipment",
        "EquipmentEffects",
        "EquipmentItemData",
        "EquipmentUpgradeShopInteractable",
        "EquippedItems",
        "EquippedPlayerShipSpells",
        "EquippedShipBlueprints",
        "EquippedSpells",
        "FacePlayerWhenFlee",
        "Facing",
        "FadeDuration",
        "FinalPoint",
        "FiringPoint",
        "Fleeing",
        "FleeingDistanceFromTarget",
        "FloatBlocked",
        "FloatTransitionEvent",
        "FlyingTrait",
        "Foam",
        "Following",
        "FreezeFacing",
        "FSMInteractable",
        "GameDestroyedListener",
        "GameDifficulty",
        "GameDifficultyDamageModifier",
        "GameDifficultyHeathModifier",
        "GameEntityId",
        "GameOverEvent",
        "GameOverNoSaveOverride",
        "GlobalInteractBlocked",
        "GraphicObjContainer",
        "GunAmmo",
        "GunReload",
        "GunReloadProgress",
        "GunReloadProgressListener",
        "GunReloadTimer",
        "HealCompletedEvent",
        "Healer",
        "HealStartedEvent",
        "Health",
        "HealthRegenTickCounter",
        "HealthStat",
        "HitStop",
        "HitStopEvent",
        "HitTarget",
        "HomingAroundSource",
        "Id",
        "IFrame",
        "Inactive",
        "InActiveTrap",
        "InCombatMode",
        "InCutscene",
        "Infinity",
        "InfinityTowerTimer",
        "InHealRegion",
        "InitialDirection",
        "InitialPosition",
        "InPotentialHealRegion",
        "InputStateCommand",
        "InShip",
        "InstancePortal",
        "IntCounter",
        "Interactable",
        "InteractableFailInteractableEvent",
        "InteractableFailValidateEvent",
        "InteractableStatus",
        "InteractableStatusUpdatedEvent",
        "InteractableTriggeredTargetEntitiesUpdatedEvent",
        "InteractBlocked",
        "InteractCommand",
        "InteractCommandUpdate",
        "InteractLookAt",
        "InventoryCommand",
        "InventoryLevel",
        "InventorySpellInfo",
        "Invincible",
        "InvisibleWall",
        "Invulnerable",
        "inWall",
        "inWater",
        "JustSpawned",
        "Killed",
        "KilledListener",
        "KnockbackMultiplier",
        "LastBoss",
        "LastSeenDuration",
        "LatestInfinityTowerClearedWave",
        "Lifetime",
        "LifetimeTarget",
        "LocationData",
        "LootDropEvent",
        "LootDropLevel",
        "LootMagnet",
        "LootMultiplier",
        "LootTable",
        "LootTimer",
        "MagicMirrorEquippedItems",
        "MagicStat",
        "MainSprite",
        "ManaBar",
        "Mana",
        "MapIconDisplayLink",
        "MapMarkerWorld",
        "MapMarkerWorldIndex",
        "MaxMoveSpeed",
        "MeleeAttackCommand",
        "MonsterBehaviour",
        "MonsterCaptured",
        "Monster",
        "MonsterDetector",
        "MonsterDetectorInfo",
        "MonsterDetectorRequestor",
        "MonsterDetectorResultInfo",
        "MonsterTrait",
        "MoveSpeed",
        "Moving",
        "NavAgentTarget",
        "NavMeshAgent",
        "NavPath",
        "NotEnoughGunAmmoEvent",
        "NotEnoughGunAmmoEventListener",
        "NPC",
        "ObjectiveInteractor",
        "OnDeathAnimCompleteEvent",
        "OnDeathEvent",
        "OnHitIFrameData",
        "OnReviveCallback",
        "OriginalLocalScale",
        "OriginalNavMeshSpeed",
        "OverlapList",
        "OverrideCharacterGender",
        "Owner",
        "ParticleEffect",
        "PlayerAddedEvent",
        "PlayerAllegiance",
        "PlayerCannotBeAggroed",
        "PlayerCharacter",
        "PlayerControlled",
        "PlayerFlinching",
        "PlayerId",
        "PlayerIdListener",
        "PlayerIdReference",
        "PlayerIdRemovedListener",
        "PlayerKilledSource",
        "PlayerOwnedProxy",
        "PlayerReference",
        "PlayerRemovedEvent",
        "PlayerShip",
        "PlayerShipHealthUpdatedEvent",
        "PlayerSleeping",
        "PlayerSleepingSaveStone",
        "PlayerStat",
        "PlayerVicinity",
        "PlayingBossDeathSlowMotion",
        "PoolStatusTable",
        "PositionAttach",
        "Position",
        "PositionHistory",
        "PositionTween",
        "PreviouslyRolling",
        "PreviouslyRunning",
        "ProcessingDestinationRelay",
        "ProjectileBehaviour",
        "ProjectileCollidable",
        "ProjectileColliderInfo",
        "Projectile",
        "ProjectileInfo",
        "ProjectileMovement",
        "ProjectileReference",
        "ProjectileVfxReference",
        "PromptAddPlayerEvent",
        "PromptRemovePlayerEvent",
        "ProxyDontDestroyOnCutscene",
        "ProxyTargetAllies",
        "ProxyTargetEnemies",
        "ProxyTargetSelf",
        "PuzzleAnswerCompletedEvent",
        "PuzzleAnswer",
        "PuzzleAnswerState",
        "PuzzleLootLocation",
        "PuzzlePieceID",
        "PuzzlePieceInteractedCount",
        "PuzzlePieceInteractedEvent",
        "QuestAutoSaveBlocked",
        "QuestFsm",
        "QuestFsmUpdateEveryFrame",
        "QuestFsmUpdateNextFrame",
        "QuestFsmUpdateThisFrame",
        "Recovery",
        "RemovePlayerEvent",
        "RendererTinter",
        "RenderTransform",
        "RespawnPlayersEvent",
        "RestTriggeredEvent",
        "Revivable",
        "ReviveBeacon",
        "ReviveBeaconReference",
        "ReviveEvent",
        "Rigidbody",
        "RollBlocked",
        "RollCommand",
        "RollCooldown",
        "RollCount",
        "Rolling",
        "RotationTween",
        "SaveParrotDestructibleCollider",
        "SaveStone",
        "SaveStoneInRange",
        "SaveStoneUpdateEvent",
        "ScreenEffect",
        "ScreenEffectPlayer",
        "SecondPlayer",
        "SelectedTavernTalesData",
        "SelfHealing",
        "Shadow",
        "ShieldBlocking",
        "ShieldReflective",
        "ShipBlueprintEffects",
        "ShipBlueprintItemData",
        "ShipBlueprintsRefreshedEvent",
        "ShipBoost",
        "ShipCannonAttackConfig",
        "ShipCannon",
        "ShipCannonRotationDelta",
        "Ship",
        "ShipConfig",
        "ShipDock",
        "ShipEnterBlocked",
        "ShipEnterCamFocusRuntimeScreenEffect",
        "ShipEnterEvent",
        "ShipExitEvent",
        "ShipExitSensorRange",
        "ShipFeedbackState",
        "ShipInteriorEnterEvent",
        "ShipMovementPoint",
        "ShipPassengerUpdatedEvent",
        "ShipPathAgent",
        "ShipReference",
        "ShipSailInfo",
        "ShipSpecialAmmoCapacityUpdatedEvent",
        "ShipSpecialAttackConfig",
        "ShopInteractable",
        "SideScrollingMode",
        "SoundStatesReference",
        "Source",
        "SourceTransform",
        "SpawnerOverrideDuration",
        "SpawnTableItem",
        "SpawnTextEvent",
        "SpecialAudioPlay",
        "SpeedTween",
        "SpellCastBlocked",
        "SpellCommand",
        "SpellConfig",
        "SpellLevelConfig",
        "SpellReference",
        "SpellTracker",
        "Spirit",
        "Sprinting",
        "StarGuide",
        "StarGuideManager",
        "StopAddPlayerEvent",
        "StrafeLane",
        "StrafeMovement",
        "StrengthStat",
        "SwapWeaponBlocked",
        "SwapWeaponCommand",
        "TakeDamageEvent",
        "Target",
        "TargetGroup",
        "TargetList",
        "TargetPosition",
        "TargetTransform",
        "TeleportCallback",
        "TerrainExploredCellsTable",
        "Tilt",
        "TiltSpeed",
        "TimedBuff",
        "TimerCallback",
        "Timer",
        "Tint",
        "TrailRenderer",
        "Transform",
        "Transitioning",
        "Trap",
        "TriggerableInteractable",
        "TriggerableInteractableType",
        "TriggerHashSet",
        "TurnSpeed",
        "UndamageableUnit",
        "UnequipItemCommand",
        "UnitConfig",
        "UnitLevel",
        "UnlockedEquipmentList",
        "UnlockedShipBlueprints",
        "UnlockedShipSpellTable",
        "UnlockedSpellTable",
        "UpdatedGunAmmo",
        "UpdatedGunAmmoListener",
        "VelocityBuffer",
        "VFXFollowParent",
        "VFXSpawnpoint",
        "WallColliders",
        "WaterRipplesParticles",
        "WaterTrait",
        "Waypoint",
        "WorldUIButtonAnchorPosOffset",
        "WorldUIButtonAttachFlipSprite",
        "WorldUIButtonAttachParent",
        "XAxisOnly"
    };

    /// <summary>
    /// Types in the same index order as componentNames. Most are the string plus "Component", but
    /// some, such as AttackReference, BossTrait, Spirit and XAxisOnly, are the string alone. An
    /// entry here must sit at exactly the same position as its name. Inserting one typeof line
    /// without the matching string shifts every later type against its name and its constant. As
    /// with the names, readonly guards only the field, not its elements.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveScreenEffectPlayerComponent),
        typeof(ActiveWeaponChangedEventComponent),
        typeof(AddPlayerEventComponent),
        typeof(AdvancedStatModifiersComponent),
        typeof(AgentDestinationComponent),
        typeof(AgentPreviousDestinationComponent),
        typeof(AnchorPosOffsetComponent),
        typeof(AngleOffsetComponent),
        typeof(AnimationComponent),
        typeof(AnimationDoneComponent),
        typeof(AnimationFlagsComponent),
        typeof(AnimationProgressComponent),
        typeof(AnimatorComponent),
        typeof(AnyActiveWeaponChangedEventListenerComponent),
        typeof(AnyShipEnterBlockedListenerComponent),
        typeof(AnyShipEnterBlockedRemovedListenerComponent),
        typeof(AoeCastingHitComponent),
        typeof(AoeColliderTypeComponent),
        typeof(AoeCollisionComponent),
        typeof(AoeInfoComponent),
        typeof(AoeTickComponent),
        typeof(AoeTickingHitComponent),
        typeof(ArtPrefabReferenceComponent),
        typeof(AttachableFloatComponent),
        typeof(AttachedProjectileComponent),
        typeof(AttachedVfxTrackerComponent),
        typeof(AttackAnimationComponent),
        typeof(AttackCommandComponent),
        typeof(AttackDoHitComponent),
        typeof(AttackEventInfoComponent),
        typeof(AttackingComponent),
        typeof(AttackReference),
        typeof(AttackTellViewComponent),
        typeof(AttackTintComponent),
        typeof(AwardedQuestItemsComponent),
        typeof(BaseEnemyBehaviourComponent),
        typeof(BehaviourTreeComponent),
        typeof(BlockEffectCooldownComponent),
        typeof(BlockFreezeDurationComponent),
        typeof(BossTrait),
        typeof(BurnCounterComponent),
        typeof(CannonCooldownComponent),
        typeof(CapsuleComponent),
        typeof(CharacterControllerComponent),
        typeof(CharacterGenderComponent),
        typeof(ChargeAttackingComponent),
        typeof(ChargeConfigComponent),
        typeof(ChargingAttack),
        typeof(ChestComponent),
        typeof(ChestInteractorComponent),
        typeof(CollatedAoeAttacksComponent),
        typeof(CollectibleCollectedEventComponent),
        typeof(CollectibleMagnetEventComponent),
        typeof(CollectibleReferenceComponent),
        typeof(ColliderComponent),
        typeof(CombatAgentComponent),
        typeof(CombatAgentHealthUpdatedEvent),
        typeof(CombatAgentListComponent),
        typeof(CombatAggroDuration),
        typeof(CombatCheckedComponent),
        typeof(CombatLogComponent),
        typeof(CombatProxyAgentComponent),
        typeof(Culled),
        typeof(CulledVisuals),
        typeof(CurrentChargerAttackEntitiesComponent),
        typeof(CurrentProjectileHitEntitiesComponent),
        typeof(CurrentSensorRadius),
        typeof(CutSceneFastForwardBlockedComponent),
        typeof(CutSceneFastForwardComponent),
        typeof(CutsceneOwnerComponent),
        typeof(DashAttackCounterComponent),
        typeof(DashAttackUnlockedComponent),
        typeof(DashAttackUnlockedCounterComponent),
        typeof(DeathEventProcessedComponent),
        typeof(DespawnDelayComponent),
        typeof(DestinationRelayComponent),
        typeof(DestroyedComponent),
        typeof(DestructibleComponent),
        typeof(DestructibleFXComponent),
        typeof(DialogueSpeakerComponent),
        typeof(DirectionComponent),
        typeof(DisableHitFlash),
        typeof(DockRepairBeaconComponent),
        typeof(DockRepairComponent),
        typeof(DockRepairOccupantsUpdatedEvent),
        typeof(EnemyAllegianceComponent),
        typeof(EnemyComponent),
        typeof(EnemyOwnedProxyComponent),
        typeof(EnemyShipBehaviourComponent),
        typeof(EquipItemCommand),
        typeof(EquipmentChangedEventComponent),
        typeof(EquipmentComponent),
        typeof(EquipmentEffectsComponent),
        typeof(EquipmentItemDataComponent),
        typeof(EquipmentUpgradeShopInteractableComponent),
        typeof(EquippedItemsComponent),
        typeof(EquippedPlayerShipSpellsComponent),
        typeof(EquippedShipBlueprintsComponent),
        typeof(EquippedSpellsComponent),
        typeof(FacePlayerWhenFlee),
        typeof(FacingComponent),
        typeof(FadeDurationComponent),
        typeof(FinalPoint),
        typeof(FiringPointComponent),
        typeof(Fleeing),
        typeof(FleeingDistanceFromTarget),
        typeof(FloatBlockedComponent),
        typeof(FloatTransitionEventComponent),
        typeof(FlyingTrait),
        typeof(FoamComponent),
        typeof(FollowingComponent),
        typeof(FreezeFacing),
        typeof(FSMInteractableComponent),
        typeof(GameDestroyedListenerComponent),
        typeof(GameDifficultyComponent),
        typeof(GameDifficultyDamageModifierComponent),
        typeof(GameDifficultyHeathModifierComponent),
        typeof(GameEntityIdComponent),
        typeof(GameOverEventComponent),
        typeof(GameOverNoSaveOverrideComponent),
        typeof(GlobalInteractBlockedComponent),
        typeof(GraphicObjContainerComponent),
        typeof(GunAmmoComponent),
        typeof(GunReloadComponent),
        typeof(GunReloadProgressComponent),
        typeof(GunReloadProgressListenerComponent),
        typeof(GunReloadTimerComponent),
        typeof(HealCompletedEventComponent),
        typeof(HealerComponent),
        typeof(HealStartedEventComponent),
        typeof(HealthComponent),
        typeof(HealthRegenTickCounterComponent),
        typeof(HealthStatComponent),
        typeof(HitStopComponent),
        typeof(HitStopEventComponent),
        typeof(HitTargetComponent),
        typeof(HomingAroundSourceComponent),
        typeof(IdComponent),
        typeof(IFrameComponent),
        typeof(InactiveComponent),
        typeof(InActiveTrapComponent),
        typeof(InCombatModeComponent),
        typeof(InCutsceneComponent),
        typeof(InfinityComponent),
        typeof(InfinityTowerTimerComponent),
        typeof(InHealRegionComponent),
        typeof(InitialDirectionComponent),
        typeof(InitialPositionComponent),
        typeof(InPotentialHealRegionComponent),
        typeof(InputStateCommandComponent),
        typeof(InShipComponent),
        typeof(InstancePortalComponent),
        typeof(IntCounterComponent),
        typeof(InteractableComponent),
        typeof(InteractableFailInteractableEventComponent),
        typeof(InteractableFailValidateEventComponent),
        typeof(InteractableStatusComponent),
        typeof(InteractableStatusUpdatedEventComponent),
        typeof(InteractableTriggeredTargetEntitiesUpdatedEventComponent),
        typeof(InteractBlockedComponent),
        typeof(InteractCommandComponent),
        typeof(InteractCommandUpdateComponent),
        typeof(InteractLookAtComponent),
        typeof(InventoryCommandComponent),
        typeof(InventoryLevelComponent),
        typeof(InventorySpellInfoComponent),
        typeof(InvincibleComponent),
        typeof(InvisibleWallComponent),
        typeof(InvulnerableComponent),
        typeof(inWallComponent),
        typeof(inWaterComponent),
        typeof(JustSpawnedComponent),
        typeof(KilledComponent),
        typeof(KilledListenerComponent),
        typeof(KnockbackMultiplierComponent),
        typeof(LastBossComponent),
        typeof(LastSeenDurationComponent),
        typeof(LatestInfinityTowerClearedWaveComponent),
        typeof(LifetimeComponent),
        typeof(LifetimeTargetComponent),
        typeof(LocationDataComponent),
        typeof(LootDropEventComponent),
        typeof(LootDropLevelComponent),
        typeof(LootMagnetComponent),
        typeof(LootMultiplierComponent),
        typeof(LootTableComponent),
        typeof(LootTimerComponent),
        typeof(MagicMirrorEquippedItemsComponent),
        typeof(MagicStatComponent),
        typeof(MainSpriteComponent),
        typeof(ManaBarComponent),
        typeof(ManaComponent),
        typeof(MapIconDisplayLinkComponent),
        typeof(MapMarkerWorldComponent),
        typeof(MapMarkerWorldIndexComponent),
        typeof(MaxMoveSpeedComponent),
        typeof(MeleeAttackCommandComponent),
        typeof(MonsterBehaviourComponent),
        typeof(MonsterCapturedComponent),
        typeof(MonsterComponent),
        typeof(MonsterDetectorComponent),
        typeof(MonsterDetectorInfoComponent),
        typeof(MonsterDetectorRequestor),
        typeof(MonsterDetectorResultInfoComponent),
        typeof(MonsterTraitComponent),
        typeof(MoveSpeedComponent),
        typeof(MovingComponent),
        typeof(NavAgentTarget),
        typeof(NavMeshAgentComponent),
        typeof(NavPath),
        typeof(NotEnoughGunAmmoEventComponent),
        typeof(NotEnoughGunAmmoEventListenerComponent),
        typeof(NPCComponent),
        typeof(ObjectiveInteractorComponent),
        typeof(OnDeathAnimCompleteEventComponent),
        typeof(OnDeathEventComponent),
        typeof(OnHitIFrameDataComponent),
        typeof(OnReviveCallbackComponent),
        typeof(OriginalLocalScaleComponent),
        typeof(OriginalNavMeshSpeedComponent),
        typeof(OverlapListComponent),
        typeof(OverrideCharacterGenderComponent),
        typeof(OwnerComponent),
        typeof(ParticleEffectComponent),
        typeof(PlayerAddedEventComponent),
        typeof(PlayerAllegianceComponent),
        typeof(PlayerCannotBeAggroedComponent),
        typeof(PlayerCharacterComponent),
        typeof(PlayerControlledComponent),
        typeof(PlayerFlinchingComponent),
        typeof(PlayerIdComponent),
        typeof(PlayerIdListenerComponent),
        typeof(PlayerIdReferenceComponent),
        typeof(PlayerIdRemovedListenerComponent),
        typeof(PlayerKilledSourceComponent),
        typeof(PlayerOwnedProxyComponent),
        typeof(PlayerReferenceComponent),
        typeof(PlayerRemovedEventComponent),
        typeof(PlayerShipComponent),
        typeof(PlayerShipHealthUpdatedEventComponent),
        typeof(PlayerSleepingComponent),
        typeof(PlayerSleepingSaveStoneComponent),
        typeof(PlayerStatComponent),
        typeof(PlayerVicinityComponent),
        typeof(PlayingBossDeathSlowMotionComponent),
        typeof(PoolStatusTableComponent),
        typeof(PositionAttachComponent),
        typeof(PositionComponent),
        typeof(PositionHistoryComponent),
        typeof(PositionTweenComponent),
        typeof(PreviouslyRollingComponent),
        typeof(PreviouslyRunningComponent),
        typeof(ProcessingDestinationRelayComponent),
        typeof(ProjectileBehaviourComponent),
        typeof(ProjectileCollidableComponent),
        typeof(ProjectileColliderInfoComponent),
        typeof(ProjectileComponent),
        typeof(ProjectileInfoComponent),
        typeof(ProjectileMovementComponent),
        typeof(ProjectileReferenceComponent),
        typeof(ProjectileVfxReferenceComponent),
        typeof(PromptAddPlayerEventComponent),
        typeof(PromptRemovePlayerEventComponent),
        typeof(ProxyDontDestroyOnCutsceneComponent),
        typeof(ProxyTargetAlliesComponent),
        typeof(ProxyTargetEnemiesComponent),
        typeof(ProxyTargetSelfComponent),
        typeof(PuzzleAnswerCompletedEventComponent),
        typeof(PuzzleAnswerComponent),
        typeof(PuzzleAnswerStateComponent),
        typeof(PuzzleLootLocationComponent),
        typeof(PuzzlePieceIDComponent),
        typeof(PuzzlePieceInteractedCountComponent),
        typeof(PuzzlePieceInteractedEventComponent),
        typeof(QuestAutoSaveBlockedComponent),
        typeof(QuestFsmComponent),
        typeof(QuestFsmUpdateEveryFrameComponent),
        typeof(QuestFsmUpdateNextFrameComponent),
        typeof(QuestFsmUpdateThisFrameComponent),
        typeof(RecoveryComponent),
        typeof(RemovePlayerEventComponent),
        typeof(RendererTinterComponent),
        typeof(RenderTransformComponent),
        typeof(RespawnPlayersEventComponent),
        typeof(RestTriggeredEventComponent),
        typeof(RevivableComponent),
        typeof(ReviveBeaconComponent),
        typeof(ReviveBeaconReferenceComponent),
        typeof(ReviveEventComponent),
        typeof(RigidbodyComponent),
        typeof(RollBlockedComponent),
        typeof(RollCommandComponent),
        typeof(RollCooldownComponent),
        typeof(RollCountComponent),
        typeof(RollingComponent),
        typeof(RotationTweenComponent),
        typeof(SaveParrotDestructibleColliderComponent),
        typeof(SaveStoneComponent),
        typeof(SaveStoneInRangeComponent),
        typeof(SaveStoneUpdateEventComponent),
        typeof(ScreenEffectComponent),
        typeof(ScreenEffectPlayerComponent),
        typeof(SecondPlayerComponent),
        typeof(SelectedTavernTalesDataComponent),
        typeof(SelfHealingComponent),
        typeof(ShadowComponent),
        typeof(ShieldBlockingComponent),
        typeof(ShieldReflectiveComponent),
        typeof(ShipBlueprintEffectsComponent),
        typeof(ShipBlueprintItemDataComponent),
        typeof(ShipBlueprintsRefreshedEventComponent),
        typeof(ShipBoostComponent),
        typeof(ShipCannonAttackConfigComponent),
        typeof(ShipCannonComponent),
        typeof(ShipCannonRotationDeltaComponent),
        typeof(ShipComponent),
        typeof(ShipConfigComponent),
        typeof(ShipDockComponent),
        typeof(ShipEnterBlockedComponent),
        typeof(ShipEnterCamFocusRuntimeScreenEffectComponent),
        typeof(ShipEnterEventComponent),
        typeof(ShipExitEventComponent),
        typeof(ShipExitSensorRange),
        typeof(ShipFeedbackStateComponent),
        typeof(ShipInteriorEnterEventComponent),
        typeof(ShipMovementPoint),
        typeof(ShipPassengerUpdatedEventComponent),
        typeof(ShipPathAgent),
        typeof(ShipReferenceComponent),
        typeof(ShipSailInfoComponent),
        typeof(ShipSpecialAmmoCapacityUpdatedEventComponent),
        typeof(ShipSpecialAttackConfigComponent),
        typeof(ShopInteractableComponent),
        typeof(SideScrollingModeComponent),
        typeof(SoundStatesReferenceComponent),
        typeof(SourceComponent),
        typeof(SourceTransformComponent),
        typeof(SpawnerOverrideDurationComponent),
        typeof(SpawnTableItemComponent),
        typeof(SpawnTextEventComponent),
        typeof(SpecialAudioPlayComponent),
        typeof(SpeedTweenComponent),
        typeof(SpellCastBlockedComponent),
        typeof(SpellCommandComponent),
        typeof(SpellConfigComponent),
        typeof(SpellLevelConfigComponent),
        typeof(SpellReferenceComponent),
        typeof(SpellTrackerComponent),
        typeof(Spirit),
        typeof(SprintingComponent),
        typeof(StarGuideComponent),
        typeof(StarGuideManagerComponent),
        typeof(StopAddPlayerEventComponent),
        typeof(StrafeLane),
        typeof(StrafeMovementComponent),
        typeof(StrengthStatComponent),
        typeof(SwapWeaponBlockedComponent),
        typeof(SwapWeaponCommandComponent),
        typeof(TakeDamageEventComponent),
        typeof(TargetComponent),
        typeof(TargetGroupComponent),
        typeof(TargetListComponent),
        typeof(TargetPositionComponent),
        typeof(TargetTransformComponent),
        typeof(TeleportCallbackComponent),
        typeof(TerrainExploredCellsTableComponent),
        typeof(TiltComponent),
        typeof(TiltSpeedComponent),
        typeof(TimedBuffComponent),
        typeof(TimerCallbackComponent),
        typeof(TimerComponent),
        typeof(TintComponent),
        typeof(TrailRendererComponent),
        typeof(TransformComponent),
        typeof(TransitioningComponent),
        typeof(TrapComponent),
        typeof(TriggerableInteractableComponent),
        typeof(TriggerableInteractableTypeComponent),
        typeof(TriggerHashSetComponent),
        typeof(TurnSpeedComponent),
        typeof(UndamageableUnitComponent),
        typeof(UnequipItemCommand),
        typeof(UnitConfigComponent),
        typeof(UnitLevelComponent),
        typeof(UnlockedEquipmentListComponent),
        typeof(UnlockedShipBlueprintsComponent),
        typeof(UnlockedShipSpellTableComponent),
        typeof(UnlockedSpellTableComponent),
        typeof(UpdatedGunAmmoComponent),
        typeof(UpdatedGunAmmoListenerComponent),
        typeof(VelocityBufferComponent),
        typeof(VFXFollowParent),
        typeof(VFXSpawnpointComponent),
        typeof(WallCollidersComponent),
        typeof(WaterRipplesParticlesComponent),
        typeof(WaterTrait),
        typeof(Waypoint),
        typeof(WorldUIButtonAnchorPosOffsetComponent),
        typeof(WorldUIButtonAttachFlipSpriteComponent),
        typeof(WorldUIButtonAttachParentComponent),
        typeof(XAxisOnly)
    };
}
