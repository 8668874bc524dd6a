/*
 * Caches Animator.StringToHash IDs for animator parameters and states once, when the class is
 * first used, so callers can pass ints instead of strings to Animator calls and compare them with
 * state info. Entries starting with "Base Layer." are full-path state names, so they match a
 * state's full path hash, not its short name hash.
 */
using UnityEngine;

public static class AnimatorHash
{
	/// <summary>
	/// Idle and Init are state names hashed without a layer path, so they match a state's short
	/// name hash, not its full path hash.
	/// </summary>
	public static int IdleState = Animator.StringToHash("Idle");
	public static int InitState = Animator.StringToHash("Init");

	public static int IsActive = Animator.StringToHash("Active");
	public static int IsRunning = Animator.StringToHash("IsRunning");
	public static int IsSprinting = Animator.StringToHash("IsSprinting");
	public static int SprintingFactor = Animator.StringToHash("SprintingFactor");
	/// <summary>
	/// Hashes the "Direction" parameter; the field name does not match the string, so animator
	/// lookups use "Direction".
	/// </summary>
	public static int IsFacingBack = Animator.StringToHash("Direction");
	public static int IsAttacking = Animator.StringToHash("IsAttacking");
	public static int IsDead = Animator.StringToHash("IsDead");
	public static int DieTrigger = Animator.StringToHash("DieTrigger");
	public static int IsTakingDamage = Animator.StringToHash("IsTakingDamage");
	public static int IsSequence = Animator.StringToHash("IsSequence");

	public static int IsCastingSpell = Animator.StringToHash("IsCastingSpell");
	public static int CastSpellSlot  = Animator.StringToHash("CastSpellSlot");
	public static int IsRolling = Animator.StringToHash("IsRolling");
	public static int TriggerRoll = Animator.StringToHash("TriggerRoll");
	public static int DoubleRoll = Animator.StringToHash("DoubleRoll");

	//float
	public static int MoveSpeedMultiplier = Animator.StringToHash("MoveSpeedMultiplier");
	public static int AttackSpeedMultiplier = Animator.StringToHash("AttackSpeedMultiplier");
	public static int MoveSpeedScale = Animator.StringToHash("MoveSpeedScale");

	// Bools
	public static int CanCombo = Animator.StringToHash("CanCombo");
	public static int CanAdvancedCombo = Animator.StringToHash("CanAdvancedCombo");
	public static int CanDashAttack = Animator.StringToHash("CanDashAttack");

	// Damaged
	public static int HitState = Animator.StringToHash("Hit");
	public static int Hit_1 = Animator.StringToHash("Hit 1");
	public static int Hit_2 = Animator.StringToHash("Hit 2");

	// Die
	public static int DieState = Animator.StringToHash("Die");
	public static int WakeTrigger = Animator.StringToHash("Wake");
	public static int ReviveTrigger = Animator.StringToHash("Revive");

	// Cast
	public static int Attack	= Animator.StringToHash("Attack");
	public static int AttackRanged = Animator.StringToHash("Attack Throw");

	// Attack
	public static int BasicAttackSwing1  = Animator.StringToHash("Base Layer.Basic Attack.Swing 1");
	public static int BasicAttackSwing2  = Animator.StringToHash("Base Layer.Basic Attack.Swing 2");
	public static int BasicAttackSwing3  = Animator.StringToHash("Base Layer.Basic Attack.Swing 3");
	public static int BasicAttackSwing4  = Animator.StringToHash("Base Layer.Basic Attack.Swing 4");
	public static int BasicAttackSwing5  = Animator.StringToHash("Base Layer.Basic Attack.Swing 5");
	public static int BasicAttackSwing6  = Animator.StringToHash("Base Layer.Basic Attack.Swing 6");
	public static int BasicAttackSwing7  = Animator.StringToHash("Base Layer.Basic Attack.Swing 7");
	public static int BasicAttackSwing8  = Animator.StringToHash("Base Layer.Basic Attack.Swing 8");
	public static int BasicAttackSwing9  = Animator.StringToHash("Base Layer.Basic Attack.Swing 9");
	public static int DashAttack		 = Animator.StringToHash("Base Layer.Dash Attack");
	/// <summary>
	/// Static fields initialize in textual order, so this array must stay below the ten hashes it
	/// copies; placed above them it would hold zeros. It holds the int values, so reassigning a
	/// swing field later does not update the array.
	/// </summary>
	public static int[] WeaponAnimatorStateHashes =
	{
		BasicAttackSwing1, BasicAttackSwing2, BasicAttackSwing3, BasicAttackSwing4, BasicAttackSwing5,
		BasicAttackSwing6, BasicAttackSwing7, BasicAttackSwing8, BasicAttackSwing9, DashAttack
	};

	// Cast Spell
	public static int CastSpellState			= Animator.StringToHash("Cast Spell");
	public static int CanCastSpell				= Animator.StringToHash("CanCastSpell");

	// Water
	public static int IsInWater = Animator.StringToHash("IsInWater");
	/// <summary>
	/// HitInWater is a full path under the Float sub-state machine, unlike the IsInWater parameter
	/// beside it.
	/// </summary>
	public static int HitInWater = Animator.StringToHash("Base Layer.Float.Float_Hit");
	public static int WaterTransition = Animator.StringToHash("WaterTransitioning");
	public static int InWaterBlender = Animator.StringToHash("InWaterBlender");

	// Teleport
	public static int Teleport = Animator.StringToHash("Teleport");
	public static int IsTransitioning = Animator.StringToHash("IsTransitioning");

	// NPCFloat
	public static int Start = Animator.StringToHash("Start");
	public static int Stop = Animator.StringToHash("Stop");
	/// <summary>
	/// The Float_* entries are full paths into the same Float sub-state machine as HitInWater,
	/// while Start and Stop above are short names.
	/// </summary>
	public static int FloatStart = Animator.StringToHash("Base Layer.Float.Float_Start");
	public static int FloatStop = Animator.StringToHash("Base Layer.Float.Float_Stop");
	public static int FloatIdle = Animator.StringToHash("Base Layer.Float.Float_Idle");
	/// <summary>
	/// Hashes the lowercase "isStopped"; StringToHash is case-sensitive, so this differs from a
	/// parameter named "IsStopped".
	/// </summary>
	public static int FloatIsStopped = Animator.StringToHash("isStopped");

	// Ship Entering
	public static int EnteringShip = Animator.StringToHash("EnteringShip");
	public static int ExitingShip = Animator.StringToHash("ExitingShip");
	public static int CollideShip = Animator.StringToHash("CollideShip");

	// Sleeping Canvas
	public static int RunStart = Animator.StringToHash("Run_start");
	public static int Sleep = Animator.StringToHash("Sleep");
	public static int SleepExit = Animator.StringToHash("Sleep Exit");

	public static int JustSpawned	= Animator.StringToHash("JustSpawned");
	public static int Spawn			= Animator.StringToHash("Spawn");
	public static int Despawn		= Animator.StringToHash("Despawn");
	public static int Boost			= Animator.StringToHash("Boost");
	public static int FirstSpawn	= Animator.StringToHash("FirstSpawn");

	public static int ShipEnterState	= Animator.StringToHash("Ship Enter");
	/// <summary>
	/// ShipDieState carries the Base Layer path while ShipEnterState does not, so the two match
	/// different hash kinds.
	/// </summary>
	public static int ShipDieState		= Animator.StringToHash("Base Layer.Ship_Die");
	public static int ShipSpeedBlend	= Animator.StringToHash("ShipSpeedBlend");

	// Change Equip
	public static int ChangeEquip	= Animator.StringToHash("ChangeEquip");

	// Traps
	public static int Frenzied	= Animator.StringToHash("Frenzied");

	// Documents
	public static int CutsceneReset = Animator.StringToHash ("CutsceneReset");
}
