/// <summary>
/// Declares 685 public compile-time string constants and nothing else: no fields that change, no
/// methods, and no state to set up or tear down, so there is no call order to follow. Each value
/// repeats its own identifier letter for letter, case included. The only exceptions are the three
/// constants whose identifiers begin with an underscore, because a C# identifier cannot start with
/// a digit. Code elsewhere reads these members instead of repeating the raw text. A mistyped member
/// name fails to compile, while a mistyped literal would compile and simply not match.
/// </summary>
public static class GameObjectsNames
{
	/// <summary>
	/// C# copies const values into every assembly that references them at compile time. If a value
	/// here changes, any separately built assembly keeps the old text until it is rebuilt. The
	/// identifier and the value are separate tokens, so renaming a member leaves its string
	/// unchanged. Both must be edited together to keep the rule that each value spells its own
	/// name.
	/// </summary>
	public const string Collectible_Crystal = "Collectible_Crystal";
	public const string Collectible_Exp = "Collectible_Exp";
	public const string Collectible_Gold = "Collectible_Gold";
	/// <summary>
	/// Strings with a shared root stay distinct, because equality compares the whole text. For
	/// example, "LootCollector" and "Collectible_Gold" have no relation as far as any comparison is
	/// concerned; only the exact characters matter.
	/// </summary>
	public const string LootCollector = "LootCollector";
	/// <summary>
	/// The two base names differ only by the inserted "Ship". A StartsWith("Base") test matches
	/// both, while an exact comparison with BaseEnemy matches only this line.
	/// </summary>
	public const string BaseEnemy = "BaseEnemy";
	public const string BaseShipEnemy = "BaseShipEnemy";
	/// <summary>
	/// These two values write "AOE" in capitals, while the later Aoe_ and VFX_Aoe_ groups use
	/// "Aoe". C# string equality and Dictionary&lt;string, T&gt; with the default comparer are
	/// case-sensitive, so "Beam_Damage_AOE" never equals a variant spelled with "Aoe".
	/// </summary>
	public const string Beam_Damage_AOE = "Beam_Damage_AOE";
	public const string Contact_Damage_AOE = "Contact_Damage_AOE";
	public const string Spell_AOETest = "Spell_AOETest";
	/// <summary>
	/// The VFX_ group starts here and runs through the VFX_WeaponSwap line. Its values mix upper
	/// and lower case after the prefix. For example, VFX_Aoe_icicle uses a lowercase "icicle" while
	/// VFX_Aoe_Enemy_Icicle capitalises it. Any code that assembles one of these names from parts
	/// has to reproduce the exact casing of the member it targets.
	/// </summary>
	public const string VFX_Aoe_CathuluTentacle = "VFX_Aoe_CathuluTentacle";
	/// <summary>
	/// A trailing "_Random" makes a separate value rather than a modifier.
	/// "VFX_Aoe_CathuluTentacle" and "VFX_Aoe_CathuluTentacle_Random" are distinct strings, and the
	/// first is a prefix of the second, so a StartsWith test on the shorter one also accepts the
	/// longer one.
	/// </summary>
	public const string VFX_Aoe_CathuluTentacle_Random = "VFX_Aoe_CathuluTentacle_Random";
	public const string VFX_Aoe_DragonBoarBall_Stomp_Random = "VFX_Aoe_DragonBoarBall_Stomp_Random";
	public const string VFX_Aoe_Enemy_BoarLonelyOne_Stomp_Random = "VFX_Aoe_Enemy_BoarLonelyOne_Stomp_Random";
	public const string VFX_Aoe_Enemy_ElectricStomp = "VFX_Aoe_Enemy_ElectricStomp";
	public const string VFX_Aoe_Enemy_Icicle = "VFX_Aoe_Enemy_Icicle";
	public const string VFX_Aoe_Enemy_MewtallicaBoss_ElectricStomp = "VFX_Aoe_Enemy_MewtallicaBoss_ElectricStomp";
	public const string VFX_Aoe_Enemy_SpectralTrident = "VFX_Aoe_Enemy_SpectralTrident";
	public const string VFX_Aoe_Healpaw = "VFX_Aoe_Healpaw";
	public const string VFX_Aoe_icicle = "VFX_Aoe_icicle";
	/// <summary>
	/// The "_02" suffix is plain text, not a number the code parses. "VFX_Aoe_icicle" plus "_02"
	/// yields exactly this value, and removing the suffix gives back the line above.
	/// </summary>
	public const string VFX_Aoe_icicle_02 = "VFX_Aoe_icicle_02";
	public const string VFX_Aoe_NorthStar_OrbitalLaser = "VFX_Aoe_NorthStar_OrbitalLaser";
	public const string VFX_Aoe_OrbitalLaser = "VFX_Aoe_OrbitalLaser";
	public const string VFX_Aoe_Passive_ElectricCircuit = "VFX_Aoe_Passive_ElectricCircuit";
	public const string VFX_Aoe_Trident_SpectralTrident = "VFX_Aoe_Trident_SpectralTrident";
	/// <summary>
	/// The four AttackTell values share the prefix "VFX_AttackTell_". Three of them continue with
	/// "Spell". StartsWith("VFX_AttackTell_Spell") therefore matches the plain, Fire and Lightning
	/// entries but not the Squid_Shoot one.
	/// </summary>
	public const string VFX_AttackTell_Spell = "VFX_AttackTell_Spell";
	public const string VFX_AttackTell_Spell_Fire = "VFX_AttackTell_Spell_Fire";
	public const string VFX_AttackTell_Spell_Lightning = "VFX_AttackTell_Spell_Lightning";
	public const string VFX_AttackTell_Squid_Shoot = "VFX_AttackTell_Squid_Shoot";
	/// <summary>
	/// "VFX_Beam" is a prefix of both following values. Only an exact comparison picks out this
	/// line alone.
	/// </summary>
	public const string VFX_Beam = "VFX_Beam";
	public const string VFX_Beam_Ruins = "VFX_Beam_Ruins";
	public const string VFX_Beam_ZeroDimension = "VFX_Beam_ZeroDimension";
	public const string VFX_BoarLonelyOne_Transformation = "VFX_BoarLonelyOne_Transformation";
	public const string VFX_BoarTusk = "VFX_BoarTusk";
	public const string VFX_Cat_Teleport_Shadow = "VFX_Cat_Teleport_Shadow";
	public const string VFX_Cat_Teleport_Shadow_Fire = "VFX_Cat_Teleport_Shadow_Fire";
	public const string VFX_Charon_Teleport = "VFX_Charon_Teleport";
	/// <summary>
	/// The three deathplosion values are lowercase after "VFX_". They nest by prefix:
	/// "VFX_deathplosion" begins "VFX_deathplosion_orange", which in turn begins
	/// "VFX_deathplosion_orange_big".
	/// </summary>
	public const string VFX_deathplosion = "VFX_deathplosion";
	public const string VFX_deathplosion_orange = "VFX_deathplosion_orange";
	public const string VFX_deathplosion_orange_big = "VFX_deathplosion_orange_big";
	public const string VFX_destructible_wood = "VFX_destructible_wood";
	public const string VFX_Exclamation = "VFX_Exclamation";
	public const string VFX_Fire_World = "VFX_Fire_World";
	public const string VFX_FurryShield = "VFX_FurryShield";
	/// <summary>
	/// The order of const declarations inside a class has no effect on their values or on lookups.
	/// This entry can sit between the F and G names without changing anything that reads it.
	/// </summary>
	public const string VFX_Zenbetix_Teleport = "VFX_Zenbetix_Teleport";
	/// <summary>
	/// "VFX_Glow" is a prefix of the three Glow variants after it. The healing_glow line below
	/// starts with "VFX_healing" instead, so a StartsWith("VFX_Glow") test does not reach it.
	/// </summary>
	public const string VFX_Glow = "VFX_Glow";
	public const string VFX_Glow_BoarLonelyOne = "VFX_Glow_BoarLonelyOne";
	public const string VFX_Glow_Orion = "VFX_Glow_Orion";
	public const string VFX_Glow_PigBoss_DrillAttack = "VFX_Glow_PigBoss_DrillAttack";
	public const string VFX_healing_glow = "VFX_healing_glow";
	/// <summary>
	/// The VFX_hit values keep "hit" in lowercase. Variant words such as weak, strong, fire and ice
	/// follow after another underscore. "VFX_hit" is a prefix of every entry through the
	/// VFX_hit_weak line, and "VFX_hit_fire" is a prefix of "VFX_hit_fire_burn".
	/// </summary>
	public const string VFX_hit = "VFX_hit";
	public const string VFX_hit_8bit_explode = "VFX_hit_8bit_explode";
	public const string VFX_hit_arcane = "VFX_hit_arcane";
	public const string VFX_hit_BoarLonelyOne = "VFX_hit_BoarLonelyOne";
	public const string VFX_hit_claw = "VFX_hit_claw";
	public const string VFX_hit_claw_vertical = "VFX_hit_claw_vertical";
	public const string VFX_hit_explode = "VFX_hit_explode";
	public const string VFX_hit_fire = "VFX_hit_fire";
	public const string VFX_hit_fire_burn = "VFX_hit_fire_burn";
	public const string VFX_hit_gold = "VFX_hit_gold";
	public const string VFX_hit_heal = "VFX_hit_heal";
	public const string VFX_hit_ice = "VFX_hit_ice";
	public const string VFX_hit_ice_weak = "VFX_hit_ice_weak";
	public const string VFX_hit_lightning = "VFX_hit_lightning";
	public const string VFX_hit_lightning_weak = "VFX_hit_lightning_weak";
	public const string VFX_hit_smoke = "VFX_hit_smoke";
	public const string VFX_hit_strong = "VFX_hit_strong";
	public const string VFX_hit_weak = "VFX_hit_weak";
	public const string VFX_level_up = "VFX_level_up";
	/// <summary>
	/// The two NorthStar cast names differ by the inserted "Player_". Neither is a prefix of the
	/// other, because the text after "VFX_NorthStar_" is "Cast" in one and "Player_Cast" in the
	/// other.
	/// </summary>
	public const string VFX_NorthStar_Cast = "VFX_NorthStar_Cast";
	public const string VFX_NorthStar_Player_Cast = "VFX_NorthStar_Player_Cast";
	/// <summary>
	/// "VFX_Orb" is a prefix of the three elemental Orb values. An exact comparison is needed to
	/// single out the plain one.
	/// </summary>
	public const string VFX_Orb = "VFX_Orb";
	public const string VFX_Orb_Arcane = "VFX_Orb_Arcane";
	public const string VFX_Orb_Fire = "VFX_Orb_Fire";
	public const string VFX_Orb_Ice = "VFX_Orb_Ice";
	public const string VFX_PawerUp = "VFX_PawerUp";
	public const string VFX_PirateKing_Teleport = "VFX_PirateKing_Teleport";
	/// <summary>
	/// VFX_projectile_ values use a lowercase "projectile" and lowercase variant words, while the
	/// Projectile_ group further down capitalises them. Adding or removing the "VFX_" prefix alone
	/// cannot convert one name into its counterpart. For example, "VFX_" + "Projectile_Bomb" gives
	/// "VFX_Projectile_Bomb", which does not equal the value "VFX_projectile_bomb" in a
	/// case-sensitive comparison.
	/// </summary>
	public const string VFX_projectile_8bit_fireball = "VFX_projectile_8bit_fireball";
	public const string VFX_projectile_bait = "VFX_projectile_bait";
	public const string VFX_projectile_BoarLonelyOne_Spiritball = "VFX_projectile_BoarLonelyOne_Spiritball";
	public const string VFX_projectile_BoarLonelyOne_SpiritShot = "VFX_projectile_BoarLonelyOne_SpiritShot";
	public const string VFX_projectile_bomb = "VFX_projectile_bomb";
	public const string VFX_projectile_bomb_homing = "VFX_projectile_bomb_homing";
	public const string VFX_projectile_bomb_lightning = "VFX_projectile_bomb_lightning";
	public const string VFX_projectile_bomb_magma = "VFX_projectile_bomb_magma";
	public const string VFX_projectile_bone = "VFX_projectile_bone";
	public const string VFX_projectile_bullet = "VFX_projectile_bullet";
	/// <summary>
	/// Five values begin with "VFX_projectile_cannonball". Of these,
	/// "VFX_projectile_cannonball_lightning" is itself a prefix of the "_tropical" entry two lines
	/// down.
	/// </summary>
	public const string VFX_projectile_cannonball = "VFX_projectile_cannonball";
	public const string VFX_projectile_cannonball_green = "VFX_projectile_cannonball_green";
	public const string VFX_projectile_cannonball_lightning = "VFX_projectile_cannonball_lightning";
	public const string VFX_projectile_cannonball_lightning_tropical = "VFX_projectile_cannonball_lightning_tropical";
	public const string VFX_projectile_cannonball_super = "VFX_projectile_cannonball_super";
	public const string VFX_projectile_cathulu_tentaclerush = "VFX_projectile_cathulu_tentaclerush";
	public const string VFX_projectile_clone_boarlonelyone = "VFX_projectile_clone_boarlonelyone";
	public const string VFX_projectile_dumbbell = "VFX_projectile_dumbbell";
	/// <summary>
	/// "VFX_projectile_fireball" prefixes every fireball variant through the "_super" entry.
	/// "VFX_projectile_fireball_diamond_" prefixes the three diamond entries that follow this line.
	/// </summary>
	public const string VFX_projectile_fireball = "VFX_projectile_fireball";
	public const string VFX_projectile_fireball_cathulhu = "VFX_projectile_fireball_cathulhu";
	public const string VFX_projectile_fireball_diamond_firemageboss = "VFX_projectile_fireball_diamond_firemageboss";
	public const string VFX_projectile_fireball_diamond_orange = "VFX_projectile_fireball_diamond_orange";
	public const string VFX_projectile_fireball_diamond_pink = "VFX_projectile_fireball_diamond_pink";
	public const string VFX_projectile_fireball_green = "VFX_projectile_fireball_green";
	public const string VFX_projectile_fireball_pink = "VFX_projectile_fireball_pink";
	public const string VFX_projectile_fireball_super = "VFX_projectile_fireball_super";
	public const string VFX_projectile_gold = "VFX_projectile_gold";
	public const string VFX_projectile_healingball = "VFX_projectile_healingball";
	public const string VFX_projectile_ice = "VFX_projectile_ice";
	public const string VFX_projectile_lightning = "VFX_projectile_lightning";
	public const string VFX_projectile_lightningball = "VFX_projectile_lightningball";
	public const string VFX_projectile_rock = "VFX_projectile_rock";
	public const string VFX_projectile_ship_fireball = "VFX_projectile_ship_fireball";
	public const string VFX_projectile_spectraltrident = "VFX_projectile_spectraltrident";
	public const string VFX_projectile_spirit = "VFX_projectile_spirit";
	public const string VFX_projectile_star = "VFX_projectile_star";
	public const string VFX_projectile_starball = "VFX_projectile_starball";
	/// <summary>
	/// The two Revive values differ only in their last word, Circle versus Pulse. They share the
	/// prefix "VFX_Revive_".
	/// </summary>
	public const string VFX_Revive_Circle = "VFX_Revive_Circle";
	public const string VFX_Revive_Pulse = "VFX_Revive_Pulse";
	/// <summary>
	/// Shockwave values add size or variant words after the base name. For example,
	/// "VFX_Shockwave_Fire" is a prefix of "VFX_Shockwave_Fire_ground" and
	/// "VFX_Shockwave_Fire_small". The two DownwardThrust entries differ only by the trailing
	/// "_02".
	/// </summary>
	public const string VFX_Shockwave_BoarLonelyOne = "VFX_Shockwave_BoarLonelyOne";
	public const string VFX_Shockwave_BoarLonelyOne_small = "VFX_Shockwave_BoarLonelyOne_small";
	public const string VFX_Shockwave_Fire = "VFX_Shockwave_Fire";
	public const string VFX_Shockwave_Fire_ground = "VFX_Shockwave_Fire_ground";
	public const string VFX_Shockwave_Fire_small = "VFX_Shockwave_Fire_small";
	public const string VFX_Shockwave_MewtallicaBoss_ElectricStomp = "VFX_Shockwave_MewtallicaBoss_ElectricStomp";
	public const string VFX_Shockwave_Orion = "VFX_Shockwave_Orion";
	public const string VFX_Shockwave_Orion_DownwardThrust = "VFX_Shockwave_Orion_DownwardThrust";
	public const string VFX_Shockwave_Orion_DownwardThrust_02 = "VFX_Shockwave_Orion_DownwardThrust_02";
	public const string VFX_Shockwave_Small_BoarTusk = "VFX_Shockwave_Small_BoarTusk";
	public const string VFX_Shockwave_Small_DashSlash = "VFX_Shockwave_Small_DashSlash";
	public const string VFX_Shockwave_Smoke = "VFX_Shockwave_Smoke";
	public const string VFX_Shockwave_Smoke_Flamepurr = "VFX_Shockwave_Smoke_Flamepurr";
	public const string VFX_Shockwave_Spinning = "VFX_Shockwave_Spinning";
	/// <summary>
	/// The smoke values are lowercase after "VFX_". "VFX_smoke" prefixes all six entries through
	/// the triggerspawn line, and "VFX_smoke_gun" prefixes "VFX_smoke_gun_special".
	/// </summary>
	public const string VFX_smoke = "VFX_smoke";
	public const string VFX_smoke_footstep = "VFX_smoke_footstep";
	public const string VFX_smoke_gun = "VFX_smoke_gun";
	public const string VFX_smoke_gun_special = "VFX_smoke_gun_special";
	public const string VFX_smoke_spell = "VFX_smoke_spell";
	public const string VFX_smoke_triggerspawn = "VFX_smoke_triggerspawn";
	public const string VFX_sparks = "VFX_sparks";
	public const string VFX_Spell_Flamepurr = "VFX_Spell_Flamepurr";
	public const string VFX_Spell_Freezepaw = "VFX_Spell_Freezepaw";
	public const string VFX_Spell_Lightwhisker = "VFX_Spell_Lightwhisker";
	/// <summary>
	/// The spell-cast values are not cased uniformly. Lines up to VFX_SpellCast_Ice use
	/// "SpellCast", while the two Lightning lines use "Spellcast". As a worked case,
	/// "VFX_SpellCast_" + "Lightning" gives "VFX_SpellCast_Lightning", which does not equal the
	/// value on the VFX_Spellcast_Lightning line under ordinal comparison.
	/// </summary>
	public const string VFX_SpellCast_Antares = "VFX_SpellCast_Antares";
	public const string VFX_SpellCast_Arcane = "VFX_SpellCast_Arcane";
	public const string VFX_SpellCast_BoarLonelyOne = "VFX_SpellCast_BoarLonelyOne";
	public const string VFX_SpellCast_BoarLonelyOne_Nospellsign = "VFX_SpellCast_BoarLonelyOne_Nospellsign";
	public const string VFX_SpellCast_Fire = "VFX_SpellCast_Fire";
	public const string VFX_SpellCast_Heal = "VFX_SpellCast_Heal";
	public const string VFX_SpellCast_Ice = "VFX_SpellCast_Ice";
	public const string VFX_Spellcast_Lightning = "VFX_Spellcast_Lightning";
	public const string VFX_Spellcast_Lightning_Mewtallica = "VFX_Spellcast_Lightning_Mewtallica";
	/// <summary>
	/// The SpellEnemy values start with "VFX_SpellEnemy_", not with "VFX_Spell_" or
	/// "VFX_SpellCast_". A test on either of those two prefixes does not match them.
	/// </summary>
	public const string VFX_SpellEnemy_Cursewhisker = "VFX_SpellEnemy_Cursewhisker";
	public const string VFX_SpellEnemy_Orion_Lightwhisker = "VFX_SpellEnemy_Orion_Lightwhisker";
	public const string VFX_SqueakyCleanShield = "VFX_SqueakyCleanShield";
	public const string VFX_Summon_Marker = "VFX_Summon_Marker";
	public const string VFX_Teleport_Orion = "VFX_Teleport_Orion";
	public const string VFX_Tombstone_Teleport = "VFX_Tombstone_Teleport";
	/// <summary>
	/// "VFX_Twinkle_EnemyShip" is a prefix of "VFX_Twinkle_EnemyShip_Fast", and "VFX_Twinkle_Wand"
	/// prefixes both elemental Wand entries. Exact comparison is the only way to separate a base
	/// entry from its variants.
	/// </summary>
	public const string VFX_Twinkle_Big = "VFX_Twinkle_Big";
	public const string VFX_Twinkle_EnemyShip = "VFX_Twinkle_EnemyShip";
	public const string VFX_Twinkle_EnemyShip_Fast = "VFX_Twinkle_EnemyShip_Fast";
	public const string VFX_Twinkle_Item = "VFX_Twinkle_Item";
	public const string VFX_Twinkle_ShieldBlock = "VFX_Twinkle_ShieldBlock";
	public const string VFX_Twinkle_Wand = "VFX_Twinkle_Wand";
	public const string VFX_Twinkle_Wand_Fire = "VFX_Twinkle_Wand_Fire";
	public const string VFX_Twinkle_Wand_Ice = "VFX_Twinkle_Wand_Ice";
	public const string VFX_water_splash = "VFX_water_splash";
	public const string VFX_water_splash_cathulu = "VFX_water_splash_cathulu";
	public const string VFX_WeaponSwap = "VFX_WeaponSwap";
	/// <summary>
	/// The entries from here to SafeArea carry no shared prefix at all. Grouping them by text is
	/// not possible, and each must be referenced by its own member.
	/// </summary>
	public const string EndGameSplashPanel = "EndGameSplashPanel";
	public const string CrystalUI = "CrystalUI";
	public const string DenyInteractionUI = "DenyInteractionUI";
	public const string ExpBarUI = "ExpBarUI";
	public const string GenericScreenSpaceUIElement = "GenericScreenSpaceUIElement";
	public const string GoldUI = "GoldUI";
	public const string GuiBase = "GuiBase";
	public const string HealthPlayer = "HealthPlayer";
	/// <summary>
	/// The value copies the identifier in full, including the "_ScreenSpace_UNUSED" tail. Any
	/// string derived from this member carries that tail too.
	/// </summary>
	public const string HealthShipPlayer_ScreenSpace_UNUSED = "HealthShipPlayer_ScreenSpace_UNUSED";
	public const string InventoryPickupUIElement = "InventoryPickupUIElement";
	public const string ManaCrystal = "ManaCrystal";
	public const string MapScreenEdgeIndicator = "MapScreenEdgeIndicator";
	public const string MessagePrompt = "MessagePrompt";
	public const string OverlayHUD = "OverlayHUD";
	public const string PlayerIndicator = "PlayerIndicator";
	public const string PlayerPromptHUD = "PlayerPromptHUD";
	public const string PlayerScreenEdgeIndicator = "PlayerScreenEdgeIndicator";
	public const string ScreenEffectCanvas = "ScreenEffectCanvas";
	public const string WorldAnchor = "WorldAnchor";
	public const string WorldUIButton = "WorldUIButton";
	public const string WorldUIManager = "WorldUIManager";
	/// <summary>
	/// Many names in this stretch end in "GridCell", "Panel" or "Grid". A suffix test such as
	/// EndsWith("GridCell") matches EquipmentGridCell, MagicGridCell, MagicMirrorGridCell,
	/// MagicUpgradeGridCell, QuestItemGridCell, ShipGridCell, UIGridCell and
	/// UpgradeEquipmentGridCell.
	/// </summary>
	public const string ClosePanelTabVariant = "ClosePanelTabVariant";
	public const string DifficultyTextButton = "DifficultyTextButton";
	public const string EquipmentAwardStatsRollup = "EquipmentAwardStatsRollup";
	public const string EquipmentGridCell = "EquipmentGridCell";
	public const string EquipmentUpgradePanel = "EquipmentUpgradePanel";
	public const string EquipmentUpgradeStatsPanel = "EquipmentUpgradeStatsPanel";
	public const string EqupimentStatBonus = "EqupimentStatBonus";
	public const string GenericStatsUIDisplay = "GenericStatsUIDisplay";
	/// <summary>
	/// "GenericUIButton" is a prefix of "GenericUIButtonText", which is in turn a prefix of
	/// "GenericUIButtonTextWithPrompt". The same nesting holds for "GenericUISlider" and
	/// "GenericUISliderText".
	/// </summary>
	public const string GenericUIButton = "GenericUIButton";
	public const string GenericUIButtonText = "GenericUIButtonText";
	public const string GenericUIButtonTextWithPrompt = "GenericUIButtonTextWithPrompt";
	public const string GenericUISlider = "GenericUISlider";
	public const string GenericUISliderText = "GenericUISliderText";
	public const string InventoryEquipmentStatsPanel = "InventoryEquipmentStatsPanel";
	public const string InventoryPlayerStatsSubPanel = "InventoryPlayerStatsSubPanel";
	public const string LanguageButtonText = "LanguageButtonText";
	public const string LevelStatChangeAttachment = "LevelStatChangeAttachment";
	/// <summary>
	/// "MagicGridCell" and "MagicInventoryGrid" share only "Magic". EndsWith("Grid") matches this
	/// line's neighbour and the Quest and Ship inventory grids, but not any GridCell entry.
	/// </summary>
	public const string MagicGridCell = "MagicGridCell";
	public const string MagicInventoryGrid = "MagicInventoryGrid";
	public const string MagicMirrorGridCell = "MagicMirrorGridCell";
	public const string MagicMirrorPanel = "MagicMirrorPanel";
	public const string MagicStatsPanel = "MagicStatsPanel";
	public const string MagicUpgradeGridCell = "MagicUpgradeGridCell";
	public const string MagicUpgradePanel = "MagicUpgradePanel";
	public const string OptionsPanel = "OptionsPanel";
	public const string QuestItemGridCell = "QuestItemGridCell";
	public const string QuestItemPanel = "QuestItemPanel";
	public const string QuestItemsInventoryGrid = "QuestItemsInventoryGrid";
	public const string QuestLog = "QuestLog";
	public const string QuestLogDisplayController = "QuestLogDisplayController";
	public const string ScrollCenterCrosshair = "ScrollCenterCrosshair";
	public const string ShipGridCell = "ShipGridCell";
	public const string ShipInventoryGrid = "ShipInventoryGrid";
	public const string ShipStatsPanel = "ShipStatsPanel";
	public const string SimpleUIRollup = "SimpleUIRollup";
	public const string StatsBonusRoot = "StatsBonusRoot";
	public const string TabBtn = "TabBtn";
	public const string TabFocus = "TabFocus";
	public const string Tooltip = "Tooltip";
	public const string TrinketDivider = "TrinketDivider";
	public const string UIGridCell = "UIGridCell";
	public const string UIInputActionCell = "UIInputActionCell";
	public const string UIInventoryPanel = "UIInventoryPanel";
	public const string UIInventorySpellSlot = "UIInventorySpellSlot";
	public const string UIInventoryTrinketSlot = "UIInventoryTrinketSlot";
	public const string UIMewGameModifierIcon = "UIMewGameModifierIcon";
	public const string UIMewGameModifiersDisplay = "UIMewGameModifiersDisplay";
	public const string UpgradeEquipmentGridCell = "UpgradeEquipmentGridCell";
	public const string UpgradePanelStatsUIDisplay = "UpgradePanelStatsUIDisplay";
	public const string LoadingScreenRoot = "LoadingScreenRoot";
	/// <summary>
	/// The map names mostly end in "MapIcon". EndsWith("MapIcon") matches DungeonMapIcon, MapIcon,
	/// MapMarkerMapIcon and MapRegionInfoMapIcon. It does not match MapMountainIcon or
	/// MapStarGuideIcon further down, which end in "Icon" without "Map" before it.
	/// </summary>
	public const string ButtonLegend = "ButtonLegend";
	public const string DottedBorderMapText = "DottedBorderMapText";
	public const string DungeonMapIcon = "DungeonMapIcon";
	public const string HandPlaceMapRegionMarker = "HandPlaceMapRegionMarker";
	public const string HandPlaceMapWorldMountains = "HandPlaceMapWorldMountains";
	public const string MapIcon = "MapIcon";
	public const string MapMarkerMapIcon = "MapMarkerMapIcon";
	public const string MapRegionInfoMapIcon = "MapRegionInfoMapIcon";
	/// <summary>
	/// From here to UIPanelUnderlayMask most values end in "Panel". MessagePanelChoice and
	/// MessagePanelTest_LEGACYCQ2 contain "MessagePanel" only as a prefix, so an EndsWith("Panel")
	/// test skips them while StartsWith("MessagePanel") includes them.
	/// </summary>
	public const string ChestTitlePanel = "ChestTitlePanel";
	public const string ConfirmationPanel = "ConfirmationPanel";
	public const string DialogueChoiceDisplay = "DialogueChoiceDisplay";
	public const string DungeonCompletePanel = "DungeonCompletePanel";
	public const string EquipmentAwardPanel = "EquipmentAwardPanel";
	public const string FullScreenDialogueFocusPanel = "FullScreenDialogueFocusPanel";
	public const string FullScreenImageSplashPanel = "FullScreenImageSplashPanel";
	public const string FullScreenTextSplashPanel = "FullScreenTextSplashPanel";
	public const string GameOverPanel = "GameOverPanel";
	public const string InfinityTowerProgressPanel = "InfinityTowerProgressPanel";
	public const string InstanceTitlePanel = "InstanceTitlePanel";
	public const string LevelUpPanel = "LevelUpPanel";
	public const string MessagePanel = "MessagePanel";
	public const string MessagePanelChoice = "MessagePanelChoice";
	public const string MessagePanelTest_LEGACYCQ2 = "MessagePanelTest_LEGACYCQ2";
	public const string QuestCompletePanel = "QuestCompletePanel";
	public const string QuestItemAwardPanel = "QuestItemAwardPanel";
	public const string QuestTitlePanel = "QuestTitlePanel";
	public const string SaveMigrationMessagePanel = "SaveMigrationMessagePanel";
	public const string SystemMessagePanel = "SystemMessagePanel";
	public const string TutorialPanel = "TutorialPanel";
	/// <summary>
	/// "UIPanelCanvasRoot" and "UIPanelUnderlayMask" share the prefix "UIPanel". Neither matches an
	/// EndsWith("Panel") test.
	/// </summary>
	public const string UIPanelCanvasRoot = "UIPanelCanvasRoot";
	public const string UIPanelUnderlayMask = "UIPanelUnderlayMask";
	public const string SafeArea = "SafeArea";
	public const string CallToActionPanel = "CallToActionPanel";
	public const string CreditsPanel = "CreditsPanel";
	public const string DottedLine = "DottedLine";
	public const string FilledLine = "FilledLine";
	public const string LanguageSelectPanel = "LanguageSelectPanel";
	public const string MewGameModifierProfile = "MewGameModifierProfile";
	public const string MewGameRewardDescription = "MewGameRewardDescription";
	public const string SaveLoadPanelRoot = "SaveLoadPanelRoot";
	/// <summary>
	/// "SaveSlot" is a prefix of "SaveSlot_RI". Code that compares with StartsWith("SaveSlot")
	/// accepts both, while == accepts only the one it names.
	/// </summary>
	public const string SaveSlot = "SaveSlot";
	public const string SaveSlot_RI = "SaveSlot_RI";
	public const string SplashScreen = "SplashScreen";
	public const string SplashTitleBackground = "SplashTitleBackground";
	public const string TitleDisplayArtCanvas = "TitleDisplayArtCanvas";
	public const string TitleScene = "TitleScene";
	public const string UIMewGameModifierRewardPanel = "UIMewGameModifierRewardPanel";
	/// <summary>
	/// The health names nest by prefix. "HealthEnemy" begins "HealthEnemyBoss" and
	/// "HealthEnemyShip", and "HealthPlayer" near the top of the UI group begins
	/// "HealthPlayerShipWorld" on a later line. StartsWith("HealthEnemy") therefore matches three
	/// values, not one.
	/// </summary>
	public const string BaseCombatText = "BaseCombatText";
	public const string ChestItemDrop = "ChestItemDrop";
	public const string GunAmmoFillBar = "GunAmmoFillBar";
	public const string GunAmmoUI = "GunAmmoUI";
	public const string HealthBarCanvas = "HealthBarCanvas";
	public const string HealthEnemy = "HealthEnemy";
	public const string HealthEnemyBoss = "HealthEnemyBoss";
	public const string HealthEnemyShip = "HealthEnemyShip";
	public const string HealthPlayerShipWorld = "HealthPlayerShipWorld";
	public const string MapMountainIcon = "MapMountainIcon";
	public const string MapStarGuideIcon = "MapStarGuideIcon";
	public const string QuestPointOfInterest = "QuestPointOfInterest";
	public const string ReviveBar = "ReviveBar";
	public const string ShipAmmoFillBar = "ShipAmmoFillBar";
	public const string ShipAmmoUI = "ShipAmmoUI";
	public const string ShipReviveBar = "ShipReviveBar";
	public const string SpellAttackTell = "SpellAttackTell";
	public const string WorldDialogueCanvas = "WorldDialogueCanvas";
	public const string WorldDialogueFocusPanel = "WorldDialogueFocusPanel";
	public const string WorldDialoguePanel = "WorldDialoguePanel";
	public const string WorldEmojiPanel = "WorldEmojiPanel";
	public const string WorldPuzzlePieceUI = "WorldPuzzlePieceUI";
	public const string WorldTextCanvas = "WorldTextCanvas";
	public const string WorldUILevelUpSplashPanel = "WorldUILevelUpSplashPanel";
	public const string WorldUITextSplashPanel = "WorldUITextSplashPanel";
	public const string CombatTextVisualizer = "CombatTextVisualizer";
	/// <summary>
	/// "Humanoid" is a prefix of "Humanoid_P2". Because equality here is case-sensitive, it shares
	/// no match with "EnemyHumanoid" further down, which contains "Humanoid" only after other text.
	/// </summary>
	public const string Humanoid = "Humanoid";
	public const string Humanoid_P2 = "Humanoid_P2";
	public const string Player_Character = "Player_Character";
	public const string Player_Float = "Player_Float";
	public const string Player_Spirit = "Player_Spirit";
	public const string Spirit = "Spirit";
	/// <summary>
	/// Values starting "Water_" appear in several separate stretches: here, among the particle
	/// names and among the foam and ripple names. A StartsWith("Water_") test gathers all of them,
	/// and also Water_Purrmaid_Ripples, while "WaterSurface" and "WaterRipple_Particles" lack the
	/// underscore and fall outside it.
	/// </summary>
	public const string Water_CatReflection = "Water_CatReflection";
	public const string Water_coral_01 = "Water_coral_01";
	public const string Water_coral_02 = "Water_coral_02";
	public const string Water_RockReflection = "Water_RockReflection";
	public const string Water_TreeReflection = "Water_TreeReflection";
	public const string WaterSurface = "WaterSurface";
	public const string WaterSurface_Cave = "WaterSurface_Cave";
	public const string Contact_Trap_Dummy_Projectile = "Contact_Trap_Dummy_Projectile";
	public const string ObstacleCollider = "ObstacleCollider";
	/// <summary>
	/// The Projectile_ group adds variant words after the base, and the casing of those words
	/// varies. For example, Projectile_Fireball_Pink_small ends in a lowercase "small", while
	/// Projectile_Fireball_Pink_Small_NoShadow capitalises it. A case-sensitive
	/// StartsWith("Projectile_Fireball_Pink_small") matches the first but not the second.
	/// </summary>
	public const string Projectile_Bait = "Projectile_Bait";
	public const string Projectile_BoarLonelyOne_Spiritball = "Projectile_BoarLonelyOne_Spiritball";
	public const string Projectile_BoarLonelyOne_SpiritShot = "Projectile_BoarLonelyOne_SpiritShot";
	public const string Projectile_BoarTusk = "Projectile_BoarTusk";
	public const string Projectile_Bomb = "Projectile_Bomb";
	public const string Projectile_Bomb_Homing = "Projectile_Bomb_Homing";
	public const string Projectile_Bomb_Lightning = "Projectile_Bomb_Lightning";
	public const string Projectile_Bomb_Magma = "Projectile_Bomb_Magma";
	public const string Projectile_Bomb_NoSmoke = "Projectile_Bomb_NoSmoke";
	public const string Projectile_Bone = "Projectile_Bone";
	public const string Projectile_Bullet = "Projectile_Bullet";
	public const string Projectile_Bullet_MachineGun = "Projectile_Bullet_MachineGun";
	public const string Projectile_Bullet_Special_Blunderpuss = "Projectile_Bullet_Special_Blunderpuss";
	public const string Projectile_Bullet_Special_Flintlock = "Projectile_Bullet_Special_Flintlock";
	public const string Projectile_Bullet_Squid = "Projectile_Bullet_Squid";
	/// <summary>
	/// Every cannonball variant begins with "Projectile_Cannonball".
	/// "Projectile_Cannonball_Lightning" is also a prefix of "Projectile_Cannonball_Lightning_Big",
	/// so an exact match is needed to tell those two apart.
	/// </summary>
	public const string Projectile_Cannonball = "Projectile_Cannonball";
	public const string Projectile_Cannonball_Lightning = "Projectile_Cannonball_Lightning";
	public const string Projectile_Cannonball_Lightning_Big = "Projectile_Cannonball_Lightning_Big";
	public const string Projectile_Cannonball_MewtallicaBossFight_Lightning = "Projectile_Cannonball_MewtallicaBossFight_Lightning";
	public const string Projectile_Cannonball_PirateKingBoss = "Projectile_Cannonball_PirateKingBoss";
	public const string Projectile_Cannonball_SquidBoss_Fireball_Big = "Projectile_Cannonball_SquidBoss_Fireball_Big";
	public const string Projectile_Cannonball_SquidBoss_Fireball_Small = "Projectile_Cannonball_SquidBoss_Fireball_Small";
	public const string Projectile_Cannonball_Super = "Projectile_Cannonball_Super";
	public const string Projectile_Clone_BoarLonelyOne_NoCollider = "Projectile_Clone_BoarLonelyOne_NoCollider";
	public const string Projectile_Dumbbell = "Projectile_Dumbbell";
	public const string Projectile_Fireball = "Projectile_Fireball";
	public const string Projectile_Fireball_8Bit = "Projectile_Fireball_8Bit";
	public const string Projectile_Fireball_big = "Projectile_Fireball_big";
	public const string Projectile_Fireball_Cathulu = "Projectile_Fireball_Cathulu";
	public const string Projectile_Fireball_Cathulu_Lobbing = "Projectile_Fireball_Cathulu_Lobbing";
	public const string Projectile_Fireball_Diamond_Orange = "Projectile_Fireball_Diamond_Orange";
	public const string Projectile_Fireball_Diamond_Orange_FireMageBoss = "Projectile_Fireball_Diamond_Orange_FireMageBoss";
	public const string Projectile_Fireball_Diamond_Pink = "Projectile_Fireball_Diamond_Pink";
	public const string Projectile_Fireball_FireMageBoss = "Projectile_Fireball_FireMageBoss";
	public const string Projectile_Fireball_Green = "Projectile_Fireball_Green";
	public const string Projectile_Fireball_Pink = "Projectile_Fireball_Pink";
	public const string Projectile_Fireball_Pink_small = "Projectile_Fireball_Pink_small";
	public const string Projectile_Fireball_Pink_Small_NoShadow = "Projectile_Fireball_Pink_Small_NoShadow";
	public const string Projectile_Fireball_small = "Projectile_Fireball_small";
	public const string Projectile_Fireball_small_NoCollider = "Projectile_Fireball_small_NoCollider";
	public const string Projectile_Gold = "Projectile_Gold";
	public const string Projectile_Healingball = "Projectile_Healingball";
	public const string Projectile_Healingball_Big = "Projectile_Healingball_Big";
	public const string Projectile_HeartBreaker = "Projectile_HeartBreaker";
	/// <summary>
	/// The Ice values combine size and feature words in several orders, such as "_small_NoCollider"
	/// and "_small_NoTrail". "Projectile_Ice_small" is a prefix of both, but
	/// "Projectile_Ice_NoCollider" is not.
	/// </summary>
	public const string Projectile_Ice = "Projectile_Ice";
	public const string Projectile_Ice_medium = "Projectile_Ice_medium";
	public const string Projectile_Ice_NoCollider = "Projectile_Ice_NoCollider";
	public const string Projectile_Ice_small = "Projectile_Ice_small";
	public const string Projectile_Ice_small_NoCollider = "Projectile_Ice_small_NoCollider";
	public const string Projectile_Ice_small_NoTrail = "Projectile_Ice_small_NoTrail";
	public const string Projectile_Invisible = "Projectile_Invisible";
	public const string Projectile_Lightning = "Projectile_Lightning";
	public const string Projectile_Lightning_MewtallicaBossFight = "Projectile_Lightning_MewtallicaBossFight";
	public const string Projectile_LightningBall = "Projectile_LightningBall";
	public const string Projectile_Rock_Big = "Projectile_Rock_Big";
	public const string Projectile_Rock_Small = "Projectile_Rock_Small";
	public const string Projectile_Rock_SuperBig = "Projectile_Rock_SuperBig";
	public const string Projectile_Ship_PowerBoost = "Projectile_Ship_PowerBoost";
	public const string Projectile_SpectralTrident = "Projectile_SpectralTrident";
	/// <summary>
	/// The level marks are literal text, not numbers read by code. "Projectile_Spell_Flamepurr_Lv"
	/// + 1.ToString("D2") produces "Projectile_Spell_Flamepurr_Lv01", equal to this value. With 3
	/// the same expression gives the next line's value.
	/// </summary>
	public const string Projectile_Spell_Flamepurr_Lv01 = "Projectile_Spell_Flamepurr_Lv01";
	public const string Projectile_Spell_Flamepurr_Lv03 = "Projectile_Spell_Flamepurr_Lv03";
	public const string Projectile_Spirit = "Projectile_Spirit";
	public const string Projectile_Spirit_NoCollider = "Projectile_Spirit_NoCollider";
	public const string Projectile_Spirit_small = "Projectile_Spirit_small";
	public const string Projectile_Spirit_small_NoCollider = "Projectile_Spirit_small_NoCollider";
	public const string Projectile_Spirit_small_NoTrail = "Projectile_Spirit_small_NoTrail";
	public const string Projectile_Star = "Projectile_Star";
	public const string Projectile_Star_Small = "Projectile_Star_Small";
	public const string Projectile_StarBall = "Projectile_StarBall";
	public const string Projectile_TentacleRush_Cathulu = "Projectile_TentacleRush_Cathulu";
	/// <summary>
	/// "ProjectileShadow" has no underscore after "Projectile", so StartsWith("Projectile_")
	/// excludes it and the Shockwave variant below. StartsWith("Projectile") includes both.
	/// </summary>
	public const string ProjectileShadow = "ProjectileShadow";
	public const string ProjectileShadow_Shockwave = "ProjectileShadow_Shockwave";
	/// <summary>
	/// Ship values split into "Player_Ship", the "Ship_Enemy_" names and the "Ship_Standard" names.
	/// StartsWith("Ship_Enemy_") skips Player_Ship, which carries "Ship" only after "Player_".
	/// </summary>
	public const string Player_Ship = "Player_Ship";
	public const string Ship_Enemy_Mewtallica = "Ship_Enemy_Mewtallica";
	public const string Ship_Enemy_MewtallicaBoss = "Ship_Enemy_MewtallicaBoss";
	public const string Ship_Enemy_MewtallicaBoss_Ruffer = "Ship_Enemy_MewtallicaBoss_Ruffer";
	public const string Ship_Enemy_PirateKing = "Ship_Enemy_PirateKing";
	public const string Ship_Enemy_PirateKingBoss = "Ship_Enemy_PirateKingBoss";
	public const string Ship_Enemy_PirateKingBoss_Ruffer = "Ship_Enemy_PirateKingBoss_Ruffer";
	public const string Ship_Enemy_RubberDucky = "Ship_Enemy_RubberDucky";
	public const string Ship_Enemy_SpicySquid = "Ship_Enemy_SpicySquid";
	public const string Ship_Enemy_SpicySquid_Ruffer = "Ship_Enemy_SpicySquid_Ruffer";
	public const string Ship_Enemy_SpicySquidBoss = "Ship_Enemy_SpicySquidBoss";
	public const string Ship_Enemy_SpicySquidBoss_Ruffer = "Ship_Enemy_SpicySquidBoss_Ruffer";
	/// <summary>
	/// "Ship_Enemy_Standard" is a prefix of "Ship_Enemy_Standard_Double". The same holds for each
	/// boss name and its "_Ruffer" form, for example "Ship_Enemy_SpicySquidBoss" and
	/// "Ship_Enemy_SpicySquidBoss_Ruffer".
	/// </summary>
	public const string Ship_Enemy_Standard = "Ship_Enemy_Standard";
	public const string Ship_Enemy_Standard_Double = "Ship_Enemy_Standard_Double";
	/// <summary>
	/// "Ship_Standard" prefixes four of the five lines after it. Ship_foam_wip does not share that
	/// prefix and starts only with "Ship_".
	/// </summary>
	public const string Ship_Standard = "Ship_Standard";
	public const string Ship_foam_wip = "Ship_foam_wip";
	public const string Ship_Standard_BU = "Ship_Standard_BU";
	public const string Ship_Standard_Backupwithclothsim = "Ship_Standard_Backupwithclothsim";
	public const string Ship_Standard_test = "Ship_Standard_test";
	public const string Ship_Standard_testfull = "Ship_Standard_testfull";
	public const string MonsterDetectionBeacon = "MonsterDetectionBeacon";
	public const string ReviveBeacon = "ReviveBeacon";
	/// <summary>
	/// Most values from here to the ZeroDimension lines end in "_Particles", but not all of them.
	/// EndsWith("_Particles") misses Torch_Particles_Blue, the six Trail_ entries and every value
	/// ending in "_front", such as Water_Arcane_Sparkle_Particles_front.
	/// </summary>
	public const string Aoe_Spell_Lightwhisker_Particles = "Aoe_Spell_Lightwhisker_Particles";
	public const string Arcane_Dust_Particles = "Arcane_Dust_Particles";
	public const string Beam_Particles = "Beam_Particles";
	public const string Castle_Dust_Ice_Particles = "Castle_Dust_Ice_Particles";
	public const string Castle_Fire_Dust_Particles = "Castle_Fire_Dust_Particles";
	public const string Caves_Dust_Particles = "Caves_Dust_Particles";
	public const string Caves_Dust_Pink_Particles = "Caves_Dust_Pink_Particles";
	public const string Cloud_Foggy_Particles = "Cloud_Foggy_Particles";
	public const string Cloud_Night_Particles = "Cloud_Night_Particles";
	public const string Cloud_Particles = "Cloud_Particles";
	public const string Dust_Particles = "Dust_Particles";
	public const string Infinity_Dust_Particles = "Infinity_Dust_Particles";
	public const string Leaves_Particles = "Leaves_Particles";
	public const string MageShop_Dust_Particles = "MageShop_Dust_Particles";
	public const string Overworld_Stars_Particles = "Overworld_Stars_Particles";
	public const string PirateKingHideout_Debris_Particles = "PirateKingHideout_Debris_Particles";
	public const string PirateKingHideout_Fog_Particles = "PirateKingHideout_Fog_Particles";
	public const string Projectile_Lightning_BoarLonelyOne_Particles = "Projectile_Lightning_BoarLonelyOne_Particles";
	public const string Projectile_Lightning_Particles = "Projectile_Lightning_Particles";
	public const string Projectile_Smoke_Fiery_Particles = "Projectile_Smoke_Fiery_Particles";
	public const string Projectile_Smoke_Gun_Particles = "Projectile_Smoke_Gun_Particles";
	public const string Projectile_Smoke_Lightning_Particles = "Projectile_Smoke_Lightning_Particles";
	public const string Projectile_Smoke_Particles = "Projectile_Smoke_Particles";
	public const string Projectile_Smoke_Rock_Particles = "Projectile_Smoke_Rock_Particles";
	public const string Projectile_Sparks_Particles = "Projectile_Sparks_Particles";
	public const string Ruins_Dust_Particles = "Ruins_Dust_Particles";
	public const string Ruins_Stars_Particles = "Ruins_Stars_Particles";
	public const string Ship_cannon_firing_Particles = "Ship_cannon_firing_Particles";
	public const string Ship_explosion_Particles = "Ship_explosion_Particles";
	public const string Ship_smoke_boost_Particles = "Ship_smoke_boost_Particles";
	public const string Ship_smoke_Particles = "Ship_smoke_Particles";
	public const string Smithy_Furnace_Particles = "Smithy_Furnace_Particles";
	public const string StarGuide_Particles = "StarGuide_Particles";
	public const string Sunray_Particles = "Sunray_Particles";
	public const string Tavern_Dust_Particles = "Tavern_Dust_Particles";
	public const string Torch_Particles = "Torch_Particles";
	public const string Torch_Particles_Blue = "Torch_Particles_Blue";
	/// <summary>
	/// The Trail_ values carry no "_Particles" suffix even though they sit among the particle
	/// names. Matching them needs StartsWith("Trail_").
	/// </summary>
	public const string Trail_Bullet_Gardaro = "Trail_Bullet_Gardaro";
	public const string Trail_Bullet_Squid = "Trail_Bullet_Squid";
	public const string Trail_Fireball = "Trail_Fireball";
	public const string Trail_Flamepurr = "Trail_Flamepurr";
	public const string Trail_Ice = "Trail_Ice";
	public const string Trail_Star = "Trail_Star";
	public const string Water_Arcane_Sparkle_Particles = "Water_Arcane_Sparkle_Particles";
	public const string Water_Arcane_Sparkle_Particles_front = "Water_Arcane_Sparkle_Particles_front";
	public const string Water_Arcane_Wave_Particles_front = "Water_Arcane_Wave_Particles_front";
	public const string Water_Night_Sparkle_Particles = "Water_Night_Sparkle_Particles";
	public const string Water_Night_Sparkle_Particles_front = "Water_Night_Sparkle_Particles_front";
	public const string Water_Night_Wave_Particles_front = "Water_Night_Wave_Particles_front";
	public const string Water_Sunset_Sparkle_Particles = "Water_Sunset_Sparkle_Particles";
	public const string Water_Sunset_Sparkle_Particles_front = "Water_Sunset_Sparkle_Particles_front";
	public const string Water_Sunset_Sunlight_Particles = "Water_Sunset_Sunlight_Particles";
	public const string Water_Sunset_Wave_Particles_front = "Water_Sunset_Wave_Particles_front";
	public const string Water_Tropical_Sparkle_Particles = "Water_Tropical_Sparkle_Particles";
	public const string Water_Tropical_Sparkle_Particles_front = "Water_Tropical_Sparkle_Particles_front";
	public const string Water_Tropical_Sunlight_Particles = "Water_Tropical_Sunlight_Particles";
	public const string Water_Tropical_Wave_Particles_front = "Water_Tropical_Wave_Particles_front";
	public const string WaterRipple_Particles = "WaterRipple_Particles";
	public const string Wood_Particles = "Wood_Particles";
	public const string ZeroDimension_NorthStarCapture_Particles = "ZeroDimension_NorthStarCapture_Particles";
	public const string ZeroDimension_NovaStars_Particles = "ZeroDimension_NovaStars_Particles";
	public const string ZeroDimension_SpiritDies_Particles = "ZeroDimension_SpiritDies_Particles";
	public const string ZeroDimension_Stars_Particles = "ZeroDimension_Stars_Particles";
	/// <summary>
	/// All nine destructible values begin with "Destructible_Tropical_".
	/// "Destructible_Tropical_Gate_Wooden" prefixes its three longer forms, and
	/// "Destructible_Tropical_Gate_Wooden_Water" prefixes the "_Long" one.
	/// </summary>
	public const string Destructible_Tropical_Barrel = "Destructible_Tropical_Barrel";
	public const string Destructible_Tropical_Gate_Wooden = "Destructible_Tropical_Gate_Wooden";
	public const string Destructible_Tropical_Gate_Wooden_8bit = "Destructible_Tropical_Gate_Wooden_8bit";
	public const string Destructible_Tropical_Gate_Wooden_Water = "Destructible_Tropical_Gate_Wooden_Water";
	public const string Destructible_Tropical_Gate_Wooden_Water_Long = "Destructible_Tropical_Gate_Wooden_Water_Long";
	public const string Destructible_Tropical_HiddenItem_Bush = "Destructible_Tropical_HiddenItem_Bush";
	public const string Destructible_Tropical_HiddenItem_Rock = "Destructible_Tropical_HiddenItem_Rock";
	public const string Destructible_Tropical_HiddenItem_Rock_02 = "Destructible_Tropical_HiddenItem_Rock_02";
	public const string Destructible_Tropical_HiddenItem_Starfish = "Destructible_Tropical_HiddenItem_Starfish";
	public const string AutoSaveZone = "AutoSaveZone";
	public const string ChestTrigger = "ChestTrigger";
	public const string CollectibleSpawner = "CollectibleSpawner";
	/// <summary>
	/// The spawner suffixes line up with the collectible names near the top of the class.
	/// "CollectibleSpawner_" + "Gold" equals this group's Gold value, and "Collectible_" + "Gold"
	/// equals the Collectible_Gold value. Neither is a prefix of the other, because "Collectible_"
	/// and "CollectibleSpawner_" diverge at the twelfth character.
	/// </summary>
	public const string CollectibleSpawner_Crystal = "CollectibleSpawner_Crystal";
	public const string CollectibleSpawner_Exp = "CollectibleSpawner_Exp";
	public const string CollectibleSpawner_Gold = "CollectibleSpawner_Gold";
	public const string DestructibleBarrelSpawner = "DestructibleBarrelSpawner";
	public const string DestructibleSpawner = "DestructibleSpawner";
	public const string EditorSceneLighter = "EditorSceneLighter";
	public const string FSMInteractable = "FSMInteractable";
	public const string GeneratedWalls = "GeneratedWalls";
	/// <summary>
	/// "Interactable" prefixes the three Interactable_ values after it and "InteractableSwitch"
	/// further down. FSMInteractable, ShopInteractable and SummonPlayerInteractable end in the word
	/// but do not start with it.
	/// </summary>
	public const string Interactable = "Interactable";
	public const string Interactable_ShipDock = "Interactable_ShipDock";
	public const string Interactable_StarGuide = "Interactable_StarGuide";
	public const string Interactable_Trigger = "Interactable_Trigger";
	public const string ParticlesSystemRoot = "ParticlesSystemRoot";
	public const string SaveSpawnPoint = "SaveSpawnPoint";
	/// <summary>
	/// "SceneController" is a prefix of "SceneController_Demo", so only == distinguishes the two.
	/// </summary>
	public const string SceneController = "SceneController";
	public const string SceneController_Demo = "SceneController_Demo";
	public const string ShopInteractable = "ShopInteractable";
	public const string SummonPlayerInteractable = "SummonPlayerInteractable";
	/// <summary>
	/// Spawner and trap names share only the word "Trap". "TrapSpawner_" and "Trap_" differ after
	/// the fourth character. StartsWith("Trap_") matches the seven Trap_ lines below but none of
	/// the TrapSpawner_ lines, nor TrapSwitch.
	/// </summary>
	public const string TrapSpawner_Castle_Fireball = "TrapSpawner_Castle_Fireball";
	public const string TrapSpawner_Cave_Spikeball = "TrapSpawner_Cave_Spikeball";
	public const string TrapSpawner_Tropical_Spikeball = "TrapSpawner_Tropical_Spikeball";
	public const string UnitSpawner = "UnitSpawner";
	public const string InteractableSwitch = "InteractableSwitch";
	/// <summary>
	/// The three template values end in "_Trap_Template" and start with Beam, Contact or
	/// Projectile. They do not share the "Trap_" prefix used by the lines that follow.
	/// </summary>
	public const string Beam_Trap_Template = "Beam_Trap_Template";
	public const string Contact_Trap_Template = "Contact_Trap_Template";
	public const string Projectile_Trap_Template = "Projectile_Trap_Template";
	public const string Trap_Castle_Fireball_Vertical = "Trap_Castle_Fireball_Vertical";
	public const string Trap_Cave_Spikeball = "Trap_Cave_Spikeball";
	public const string Trap_Cave_Spikeball_Floating = "Trap_Cave_Spikeball_Floating";
	public const string Trap_Cave_Spikeball_Moving = "Trap_Cave_Spikeball_Moving";
	public const string Trap_Cave_Spikeball_Vertical = "Trap_Cave_Spikeball_Vertical";
	public const string Trap_Tropical_Spikeball_Floating = "Trap_Tropical_Spikeball_Floating";
	public const string Trap_Tropical_Spikeball_Floating_Maze = "Trap_Tropical_Spikeball_Floating_Maze";
	public const string TrapSwitch = "TrapSwitch";
	public const string NavAgentTarget = "NavAgentTarget";
	public const string ShipPathAgent = "ShipPathAgent";
	/// <summary>
	/// Foam and ripple values use a lowercase "foam" and "ripple" after "Water_". "Water_ripple"
	/// prefixes every ripple entry through the spikeball_floating one. "Water_Purrmaid_Ripples"
	/// capitalises the word and is not matched by that prefix.
	/// </summary>
	public const string Cathulu_water_foam = "Cathulu_water_foam";
	public const string Water_foam = "Water_foam";
	public const string Water_foam_dungeon = "Water_foam_dungeon";
	public const string Water_Purrmaid_Ripples = "Water_Purrmaid_Ripples";
	public const string Water_ripple = "Water_ripple";
	public const string Water_ripple_chest = "Water_ripple_chest";
	public const string Water_ripple_dungeon = "Water_ripple_dungeon";
	public const string Water_ripple_large = "Water_ripple_large";
	public const string Water_ripple_multiple = "Water_ripple_multiple";
	public const string Water_ripple_multiple_small = "Water_ripple_multiple_small";
	public const string Water_ripple_small = "Water_ripple_small";
	public const string Water_ripple_small_spikeball_floating = "Water_ripple_small_spikeball_floating";
	/// <summary>
	/// C# identifiers cannot begin with a digit, so these three members add a leading underscore
	/// that the values do not have. For example, nameof(_8Bit_Bat) returns "_8Bit_Bat" while the
	/// member's value is "8Bit_Bat". These are the only constants where nameof and the value
	/// differ.
	/// </summary>
	public const string _8Bit_Bat = "8Bit_Bat";
	public const string _8Bit_Boss_Dratcula = "8Bit_Boss_Dratcula";
	public const string _8Bit_VampireRat = "8Bit_VampireRat";
	/// <summary>
	/// The Aquatic_ names nest by prefix. "Aquatic_SpicySquid" prefixes the Mole and Overworld
	/// forms, and "Aquatic_Trident_NPC" prefixes "Aquatic_Trident_NPC_Angry".
	/// </summary>
	public const string Aquatic_Boss_SpicySquid = "Aquatic_Boss_SpicySquid";
	public const string Aquatic_SpiciestSquid = "Aquatic_SpiciestSquid";
	public const string Aquatic_SpicySquid = "Aquatic_SpicySquid";
	public const string Aquatic_SpicySquid_Mole = "Aquatic_SpicySquid_Mole";
	public const string Aquatic_SpicySquid_Overworld = "Aquatic_SpicySquid_Overworld";
	public const string Aquatic_Trident_Boss = "Aquatic_Trident_Boss";
	public const string Aquatic_Trident_NPC = "Aquatic_Trident_NPC";
	public const string Aquatic_Trident_NPC_Angry = "Aquatic_Trident_NPC_Angry";
	public const string Charon = "Charon";
	public const string Chest_GoldenChest_Boss = "Chest_GoldenChest_Boss";
	public const string Cthulu_Boss_Cathulu = "Cthulu_Boss_Cathulu";
	/// <summary>
	/// StartsWith("EnemyHumanoid") matches more than the EnemyHumanoid_ lines. It also covers
	/// EnemyHumanoidFloat_Gardaro, EnemyHumanoidSeated_Fishercat and the two backup entries further
	/// down, and it includes every "_NPC_" name here. The prefix alone cannot separate NPC names
	/// from the others.
	/// </summary>
	public const string EnemyHumanoid = "EnemyHumanoid";
	public const string EnemyHumanoid_Boss_Zenbetix_Melee = "EnemyHumanoid_Boss_Zenbetix_Melee";
	public const string EnemyHumanoid_Boss_Zenbetix_Ranged = "EnemyHumanoid_Boss_Zenbetix_Ranged";
	public const string EnemyHumanoid_Boss_Mewtallica = "EnemyHumanoid_Boss_Mewtallica";
	public const string EnemyHumanoid_Boss_PirateKing = "EnemyHumanoid_Boss_PirateKing";
	public const string EnemyHumanoid_Mewtallica = "EnemyHumanoid_Mewtallica";
	public const string EnemyHumanoid_NPC_Aelius = "EnemyHumanoid_NPC_Aelius";
	public const string EnemyHumanoid_NPC_CatPeasantFemale_01 = "EnemyHumanoid_NPC_CatPeasantFemale_01";
	public const string EnemyHumanoid_NPC_CatPirate_01 = "EnemyHumanoid_NPC_CatPirate_01";
	public const string EnemyHumanoid_NPC_CatPirate_02 = "EnemyHumanoid_NPC_CatPirate_02";
	public const string EnemyHumanoid_NPC_CatPirate_03 = "EnemyHumanoid_NPC_CatPirate_03";
	public const string EnemyHumanoid_NPC_CatPirateFemale_01 = "EnemyHumanoid_NPC_CatPirateFemale_01";
	public const string EnemyHumanoid_NPC_Purrseidon = "EnemyHumanoid_NPC_Purrseidon";
	public const string EnemyHumanoid_NPC_Sibling = "EnemyHumanoid_NPC_Sibling";
	public const string EnemyHumanoid_Rat = "EnemyHumanoid_Rat";
	public const string EnemyHumanoid_RatSkeleton = "EnemyHumanoid_RatSkeleton";
	public const string EnemyHumanoid_RoguePatchy = "EnemyHumanoid_RoguePatchy";
	public const string EnemyHumanoidFloat_Gardaro = "EnemyHumanoidFloat_Gardaro";
	public const string EnemyHumanoidSeated_Fishercat = "EnemyHumanoidSeated_Fishercat";
	public const string Fish_Blue = "Fish_Blue";
	public const string Fish_Ghost = "Fish_Ghost";
	public const string Fish_Jellyfish = "Fish_Jellyfish";
	public const string Fish_Love = "Fish_Love";
	public const string Fish_Rock = "Fish_Rock";
	public const string Fish_Sunset = "Fish_Sunset";
	public const string Flat_Starfish = "Flat_Starfish";
	public const string Flying_Bat = "Flying_Bat";
	public const string Flying_Bird = "Flying_Bird";
	public const string Ghost_Boss_Clawford = "Ghost_Boss_Clawford";
	public const string Ghost_NPC_Clawford = "Ghost_NPC_Clawford";
	/// <summary>
	/// "Grunt" is a prefix of every Grunt_ value that follows. Inner prefixes also nest:
	/// "Grunt_Chubby_Boss" begins "Grunt_Chubby_Boss02_PigBoss" and "Grunt_Chubby_Boss_Clean", and
	/// "Grunt_Mage_Boss" begins both elemental boss forms.
	/// </summary>
	public const string Grunt = "Grunt";
	public const string Grunt_Chubby = "Grunt_Chubby";
	public const string Grunt_Chubby_Boss = "Grunt_Chubby_Boss";
	public const string Grunt_Chubby_Boss02_PigBoss = "Grunt_Chubby_Boss02_PigBoss";
	public const string Grunt_Chubby_Boss_Clean = "Grunt_Chubby_Boss_Clean";
	public const string Grunt_Chubby_ChimeowraBoss = "Grunt_Chubby_ChimeowraBoss";
	public const string Grunt_Mage = "Grunt_Mage";
	public const string Grunt_Mage_Boss = "Grunt_Mage_Boss";
	public const string Grunt_Mage_Boss_Arcane = "Grunt_Mage_Boss_Arcane";
	public const string Grunt_Mage_Boss_Fire = "Grunt_Mage_Boss_Fire";
	public const string Grunt_Mage_Fire = "Grunt_Mage_Fire";
	public const string Grunt_Mage_Ice = "Grunt_Mage_Ice";
	public const string Grunt_Mewtallica = "Grunt_Mewtallica";
	public const string Grunt_NPC_Floating = "Grunt_NPC_Floating";
	public const string Grunt_Pig = "Grunt_Pig";
	public const string Grunt_Pig_Tower = "Grunt_Pig_Tower";
	public const string Grunt_PigShaman = "Grunt_PigShaman";
	public const string Grunt_PigShaman_Fire = "Grunt_PigShaman_Fire";
	public const string Grunt_RatBomber = "Grunt_RatBomber";
	public const string Grunt_RatBomber_Tower = "Grunt_RatBomber_Tower";
	public const string Grunt_Squeaky = "Grunt_Squeaky";
	public const string Grunt_Wisp = "Grunt_Wisp";
	public const string Grunt_WispFire = "Grunt_WispFire";
	public const string Jumper_Frog = "Jumper_Frog";
	public const string MachoDog = "MachoDog";
	public const string MachoDog_NPC = "MachoDog_NPC";
	public const string NorthStarBoss = "NorthStarBoss";
	public const string Purrmaid = "Purrmaid";
	/// <summary>
	/// "Quadruped_Boar" is a prefix of both "Quadruped_Boar_Boss" and "Quadruped_BoarLonelyOne".
	/// StartsWith("Quadruped_Boar_") leaves out the LonelyOne value because that value has no
	/// underscore after "Boar".
	/// </summary>
	public const string Quadruped_Boar = "Quadruped_Boar";
	public const string Quadruped_Boar_Boss = "Quadruped_Boar_Boss";
	public const string Quadruped_BoarLonelyOne = "Quadruped_BoarLonelyOne";
	public const string Seashell = "Seashell";
	public const string Seeker_Boss02_Antares = "Seeker_Boss02_Antares";
	public const string Seeker_Boss02_Orion = "Seeker_Boss02_Orion";
	public const string Spherical_Spikeball = "Spherical_Spikeball";
	public const string EnemyHumanoid_backup = "EnemyHumanoid_backup";
	public const string EnemyHumanoid_BU = "EnemyHumanoid_BU";
	public const string NPC_Humanoid_Backup = "NPC_Humanoid_Backup";
	/// <summary>
	/// The Aoe_ group uses "Aoe" with one capital letter. The text after the prefix often repeats a
	/// VFX_Aoe_ counterpart with the "VFX_" dropped. For example, removing "VFX_" from the
	/// VFX_Aoe_Trident_SpectralTrident value gives exactly the Aoe_Trident_SpectralTrident value.
	/// This does not hold for every pair, since VFX_Aoe_icicle differs in case from Aoe_Icicle.
	/// </summary>
	public const string Aoe_DragonBoarBall_Stomp = "Aoe_DragonBoarBall_Stomp";
	public const string Aoe_Enemy_BoarLonelyOne_Charge_Random = "Aoe_Enemy_BoarLonelyOne_Charge_Random";
	public const string Aoe_Enemy_BoarLonelyOne_Charge_RandomArea = "Aoe_Enemy_BoarLonelyOne_Charge_RandomArea";
	public const string Aoe_Enemy_CathuluTentacle = "Aoe_Enemy_CathuluTentacle";
	public const string Aoe_Enemy_CathuluTentacleArea = "Aoe_Enemy_CathuluTentacleArea";
	public const string Aoe_Enemy_CathuluTentacleRandom = "Aoe_Enemy_CathuluTentacleRandom";
	public const string Aoe_Enemy_CathuluTentacleRandomArea = "Aoe_Enemy_CathuluTentacleRandomArea";
	public const string Aoe_Enemy_CathuluTentacleRandomAreaFront = "Aoe_Enemy_CathuluTentacleRandomAreaFront";
	public const string Aoe_Enemy_ElectricStomp = "Aoe_Enemy_ElectricStomp";
	public const string Aoe_Enemy_Freezepaw = "Aoe_Enemy_Freezepaw";
	public const string Aoe_Enemy_Icicle = "Aoe_Enemy_Icicle";
	public const string Aoe_Enemy_MewtallicaBoss_ElectricStomp = "Aoe_Enemy_MewtallicaBoss_ElectricStomp";
	public const string Aoe_Enemy_NorthStar_OrbitalLaser = "Aoe_Enemy_NorthStar_OrbitalLaser";
	public const string Aoe_Enemy_NorthStar_OrbitalLaserBarrage = "Aoe_Enemy_NorthStar_OrbitalLaserBarrage";
	public const string Aoe_Enemy_NorthStar_Starfield = "Aoe_Enemy_NorthStar_Starfield";
	public const string Aoe_Enemy_OrbitalLaser = "Aoe_Enemy_OrbitalLaser";
	public const string Aoe_Enemy_RubberDuck_RandomOrbitalLaser = "Aoe_Enemy_RubberDuck_RandomOrbitalLaser";
	public const string Aoe_Enemy_RubberDuck_TrackingOrbitalLaser = "Aoe_Enemy_RubberDuck_TrackingOrbitalLaser";
	public const string Aoe_Enemy_Spikeball_Attack = "Aoe_Enemy_Spikeball_Attack";
	public const string Aoe_Enemy_Spikeball_Attack_Small = "Aoe_Enemy_Spikeball_Attack_Small";
	public const string Aoe_Enemy_Trident_SpectralTrident = "Aoe_Enemy_Trident_SpectralTrident";
	public const string Aoe_Enemy_Trident_SpectralTridentAbove = "Aoe_Enemy_Trident_SpectralTridentAbove";
	public const string Aoe_Enemy_ZeroDimension_Jellyfish_Attack = "Aoe_Enemy_ZeroDimension_Jellyfish_Attack";
	public const string Aoe_Icicle = "Aoe_Icicle";
	public const string Aoe_Icicle_Strong = "Aoe_Icicle_Strong";
	public const string Aoe_Icicle_Weak = "Aoe_Icicle_Weak";
	/// <summary>
	/// The three passive values share "Aoe_Passive_". Only the ElectricCircuit entry has a
	/// VFX_Aoe_Passive_ counterpart in the VFX group.
	/// </summary>
	public const string Aoe_Passive_DragonBoarBall = "Aoe_Passive_DragonBoarBall";
	public const string Aoe_Passive_ElectricCircuit = "Aoe_Passive_ElectricCircuit";
	public const string Aoe_Passive_IceCrystal = "Aoe_Passive_IceCrystal";
	public const string Aoe_Spell_Freezepaw = "Aoe_Spell_Freezepaw";
	public const string Aoe_Spell_Healpaw = "Aoe_Spell_Healpaw";
	public const string Aoe_Spell_Lightwhisker = "Aoe_Spell_Lightwhisker";
	public const string Aoe_SpellEnemy_Orion_ElectricTrap = "Aoe_SpellEnemy_Orion_ElectricTrap";
	public const string Aoe_SpellEnemy_PirateKing_Cursewhisker = "Aoe_SpellEnemy_PirateKing_Cursewhisker";
	public const string Aoe_Trident_SpectralTrident = "Aoe_Trident_SpectralTrident";
	public const string Aoe_Trident_SpectralTridentArea = "Aoe_Trident_SpectralTridentArea";
	public const string EffectShape = "EffectShape";
	/// <summary>
	/// The remaining values share no prefix. "Main" is a prefix of "MainCamera", and
	/// "Player_Character" from an earlier stretch is a prefix of both "Player_Character_Flex" and
	/// "Player_Character_Mirror" here, so StartsWith tests on the shorter names also match the
	/// longer ones.
	/// </summary>
	public const string AchievementManager = "AchievementManager";
	public const string AddSecondaryPlayerPortal = "AddSecondaryPlayerPortal";
	public const string DockRepair = "DockRepair";
	public const string GameObjectManager = "GameObjectManager";
	public const string HitComboPuzzlePiece = "HitComboPuzzlePiece";
	public const string HitComboPuzzlePiece_Monolith = "HitComboPuzzlePiece_Monolith";
	public const string HitComboPuzzlePiece_Ruins = "HitComboPuzzlePiece_Ruins";
	public const string INVALID_Portal_Instance = "INVALID_Portal_Instance";
	public const string InvisibleWall = "InvisibleWall";
	public const string Main = "Main";
	public const string MainCamera = "MainCamera";
	public const string MapMarkerWorld = "MapMarkerWorld";
	public const string MonsterDetector = "MonsterDetector";
	public const string NavMeshPlane = "NavMeshPlane";
	public const string Player_Blocker = "Player_Blocker";
	public const string Player_Character_Flex = "Player_Character_Flex";
	public const string Player_Character_Mirror = "Player_Character_Mirror";
	public const string PuzzleLootLocation = "PuzzleLootLocation";
	public const string RestPortal = "RestPortal";
	public const string SaveGameManager = "SaveGameManager";
	public const string SecondaryCamera = "SecondaryCamera";
	/// <summary>
	/// The three SubZoneAdjust values differ only in their last word: BGM, Camera or Visual. Each
	/// can be produced by appending that word to "SubZoneAdjust".
	/// </summary>
	public const string SubZoneAdjustBGM = "SubZoneAdjustBGM";
	public const string SubZoneAdjustCamera = "SubZoneAdjustCamera";
	public const string SubZoneAdjustVisual = "SubZoneAdjustVisual";
	public const string Zone = "Zone";
}
