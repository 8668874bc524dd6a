/*
 * Builds a text report comparing player and enemy damage across lists of levels, for tuning one
 * enemy config against the player's stat growth. The stat properties read and write straight
 * through to the GameConfig singleton or to enemyConfig, so edits made here change those shared
 * assets. SimulateBattle checks enemyConfig, resets the buffer, runs one or both attack
 * directions, and only then copies the buffer into output. Each pass builds a DamageMultiplier
 * from the attacker's stats at a level and stacks the configured multiplier on it. It then applies
 * the formula chosen by damageFormulaType and logs the damage, the percent of target health and
 * the hits needed to kill.
 */
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

public class CombatSimulator:AddressableSingletonScriptableObject<CombatSimulator>
{
	/// <summary>
	/// Stacked multiplicatively onto the player's base multiplier in each player-attacking pair;
	/// its flat multiplier is also passed to the formula.
	/// </summary>
	public DamageMultiplier playerDamageMultiplier;
	/// <summary>
	/// Does the same for the enemy-attacking pass as playerDamageMultiplier does for the player
	/// pass.
	/// </summary>
	public DamageMultiplier enemyDamageMultiplier;

	/// <summary>
	/// Every player level is paired with every enemy level, so the default five-by-five lists give
	/// 25 report entries per direction, or 5 when onlySimulateSameLevelIndex is set.
	/// </summary>
	public List<int> playerLevels = new List<int>{ 1, 10, 30, 50, 100 };
	public List<int> enemyLevels = new List<int>{ 1, 10, 30, 50, 100 };

	/// <summary>
	/// Each setter replaces the field on the shared GameConfig player data, not a copy held by the
	/// simulator.
	/// </summary>
	public StatGrowthInfo hp
    {
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.player.health; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.player.health = value; }
    }
	public StatGrowthInfo str
    {
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.player.strength; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.player.strength = value; }
    }
	public StatGrowthInfo magic
    {
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.player.magic; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.player.magic = value; }
    }
	public StatGrowthInfo def
    {
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.player.def; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.player.def = value; }
    }

	/// <summary>
	/// Must be assigned before simulating; SimulateBattle aborts with an error when it is null, but
	/// the enemy stat properties below dereference it without a check.
	/// </summary>
	public UnitConfig enemyConfig;

	public EnemyHpStatGrowthInfo enemyHp
    {
		get { return enemyConfig.health; }
		set { enemyConfig.health = value; }
    }
	public EnemyStrStatGrowthInfo enemyStr
    {
		get { return enemyConfig.strength; }
		set { enemyConfig.strength = value; }
    }
	public EnemyDefStatGrowthInfo enemyDef
    {
		get { return enemyConfig.def; }
		set { enemyConfig.def = value; }
    }

	/// <summary>
	/// Exposes the global monster growth settings held on GameConfig; setting one replaces that
	/// field on the shared asset.
	/// </summary>
	public EnemyStatGrowthWrapper enemyGlobalHpGrowth
	{
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.hpGrowth; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.hpGrowth = value; }
	}
	public EnemyStatGrowthWrapper enemyGlobalStrGrowth
	{
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.strGrowth; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.strGrowth = value; }
	}
	public EnemyStatGrowthWrapper enemyGlobalMagicGrowth
	{
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.magicGrowth; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.magicGrowth = value; }
	}
	public EnemyStatGrowthWrapper enemyGlobalDefGrowth
	{
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.defGrowth; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.defGrowth = value; }
	}

	public CombatDamageConfig combatDamageConfig
	{
		get { return AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig; }
		set { AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig = value; }
	}

    #region Damage Formula Test
    /// <summary>
    /// Selects both the text from DamageFormulaInfoText and the branch in DoSelectedDamageFormula;
    /// X is used by every formula, Y only by the two hybrids, Pow only by the hybrid pow formula.
    /// </summary>
    public DamageFormulaType damageFormulaType;
	public float damageFormulaParamX;
	public float damageFormulaParamY;
	public float damageFormulaParamPow;
	public string DamageFormulaInfoText
    {
		get { return GetDamageFormulaInfoText(); }
    }
	/// <summary>
	/// True for both formulas that take a y term, and only those.
	/// </summary>
	public bool IsHybridDamageFormula
    {
		get { return damageFormulaType == DamageFormulaType.HYBRID_SUBTRACTIVE_MULTIPLICATIVE
				|| damageFormulaType == DamageFormulaType.HYBRID_POW_SUBTRACTIVE_MULTIPLICATIVE; }
    }
	public bool IsHybridPowDamageFormula
    {
		get { return damageFormulaType == DamageFormulaType.HYBRID_POW_SUBTRACTIVE_MULTIPLICATIVE; }
    }
	#endregion

	/// <summary>
	/// When set, only pairs at the same list index are run, so levels pair by position; if the
	/// lists differ in length, the extra entries of the longer one are never simulated.
	/// </summary>
	public bool onlySimulateSameLevelIndex;

	[TextArea(1, 20)]
	public string output;
	/// <summary>
	/// Accumulates one run's report; output is only replaced once the whole run has finished.
	/// </summary>
	private string buffer;

	#region Simulate Normal Battle

	private void SaveSettings()
	{
	}
	/// <summary>
	/// Each of these three wrappers chooses which direction SimulateBattle runs, then calls
	/// SaveSettings.
	/// </summary>
	private void SimulatePlayerAttackingEnemies()
	{
		SimulateBattle(true, false);
		SaveSettings();
	}
	private void SimulateEnemiesAttackingPlayer()
	{
		SimulateBattle(false, true);
		SaveSettings();
	}
	private void SimulateFullBattle()
	{
		SimulateBattle(true, true);
		SaveSettings();
	}
	/// <summary>
	/// Each base-stat getter returns 0 when no enemy config is assigned, so callers get a number
	/// instead of an exception.
	/// </summary>
	private int GetEnemyBaseStr()
    {
		if (enemyConfig == null)
			return 0;

		return enemyConfig.strength.baseStat;
    }
	private int GetEnemyBaseHp()
    {
		if (enemyConfig == null)
			return 0;

		return enemyConfig.health.baseStat;
    }
	private int GetEnemyBaseDef()
    {
		if (enemyConfig == null)
			return 0;

		return enemyConfig.def.baseStat;
    }
	#endregion // Simulate Normal Battle

	/// <summary>
	/// Returns a readable form of the formula selected by damageFormulaType; any type outside the
	/// four cases gets the fallback message.
	/// </summary>
	private string GetDamageFormulaInfoText()
    {
        switch (damageFormulaType)
        {
			case DamageFormulaType.SUBTRACTIVE_DEF:
				return "Formula is \n\nattackMultipliers - (targetDef * x)";
			case DamageFormulaType.MULTIPLICATIVE_DEF:
				return "Formula is \n\nattackMultipliers * (x / (x + targetDef))";
			case DamageFormulaType.HYBRID_SUBTRACTIVE_MULTIPLICATIVE:
				return "Formula is \n\nattackMultipliers * (x / (x + targetDef)) - (targetDef * y)";
			case DamageFormulaType.HYBRID_POW_SUBTRACTIVE_MULTIPLICATIVE:
				return "Formula is \n\nattackMultipliers^p * (x / (x + targetDef)) - (targetDef * y)";
			default:
				return "Formula not defined.";
        }
    }

	private void SimulateBattle(bool simulatePlayerAttacking, bool simulateEnemiesAttacking)
    {
		if(enemyConfig == null)
        {
			Debug.LogError("Enemy Config not assigned, simulation aborted.");
			return;
        }

		// Assigning rather than appending clears the report from any earlier run.
		buffer = "Starting simulations on enemy " + enemyConfig.unitName + "...\n";

		if (simulatePlayerAttacking)
			SimulatePlayerOnEnemies();

		if (simulateEnemiesAttacking)
			SimulateEnemiesOnPlayer();

		output = buffer;
	}
	/// <summary>
	/// Loops player levels on the outside, so the report is grouped by player level, with each
	/// enemy level listed under it.
	/// </summary>
	private void SimulatePlayerOnEnemies()
    {
		buffer += "--------- Player Attacking Enemies ---------\n\n";

		for (int playerLvl = 0; playerLvl < playerLevels.Count; ++playerLvl)
		{
			int playerLevel = playerLevels[playerLvl];

			for (int enemyLvl = 0; enemyLvl < enemyLevels.Count; ++enemyLvl)
			{
				if (onlySimulateSameLevelIndex && playerLvl != enemyLvl)
					continue;

				int enemyLevel = enemyLevels[enemyLvl];

				int targetHealth = GetEnemyHealthAtLevel(enemyLevel);

				int damageDealt;

                #region Formula Simulation
                // A new multiplier for each pair keeps the stacking from carrying over between
                // iterations.
                DamageMultiplier multiplier = new DamageMultiplier();
				multiplier.Init(GetPlayerStatsAtLevel(playerLevel));
				multiplier.StackMultiplierMultiplicative(playerDamageMultiplier);

				damageDealt = (int)(DoSelectedDamageFormula(multiplier,
                     playerDamageMultiplier.GetFlatMultiplier(),
					GetEnemyStatsAtLevel(enemyLevel),
					damageFormulaParamX,
					damageFormulaParamY,
					damageFormulaParamPow));
				// The int cast truncates toward zero, so 7.9 becomes 7 and -3.5 becomes -3; the
				// clamp then raises anything below 1, including the -1 returned for an unknown
				// formula, to 1.
				damageDealt = Mathf.Clamp(damageDealt, 1, int.MaxValue);
                #endregion // Formula Simulation

                #region Write Information
                buffer += string.Format(
					"~~Player Level {0} --> Enemy Level {1}~~\t\t{2} Health\n",
					playerLevel, enemyLevel,
					targetHealth);
				buffer += string.Format("> Damage Dealt: {0}\n",
					damageDealt);
				// The p1 format shows one decimal, so 0.125 shows as twelve and a half percent.
				// For the hit count, 30 damage against 100 health gives 0.3, and 1 / 0.3 = 3.33
				// rounds up to 4 hits.
				buffer += "\t- Percentage of target health: " + ((float)damageDealt / targetHealth).ToString("p1") + '\n';
				buffer += string.Format("\t- Number of hits required from full hp to kill unit: {0}\n\n",
					Mathf.Ceil(1f / ((float)damageDealt / targetHealth)));
                #endregion // Write Information
                }
		}

		buffer += "\n\n";
	}
	/// <summary>
	/// Mirrors SimulatePlayerOnEnemies with the roles swapped: enemy levels on the outside, the
	/// enemy as attacker, and target health from the player's growth.
	/// </summary>
	private void SimulateEnemiesOnPlayer()
    {
		buffer += "--------- Enemies Attacking Player ---------\n\n";

		for (int enemyLvl = 0; enemyLvl < enemyLevels.Count; ++enemyLvl)
		{
			int enemyLevel = enemyLevels[enemyLvl];

			for (int playerLvl = 0; playerLvl < playerLevels.Count; ++playerLvl)
			{
				if (onlySimulateSameLevelIndex && enemyLvl != playerLvl)
					continue;

				int playerLevel = playerLevels[playerLvl];

				int targetHealth = GetPlayerHealthAtLevel(playerLevel);

				int damageDealt;

                #region Formula Simulation
                DamageMultiplier multiplier = new DamageMultiplier();
                multiplier.Init(GetEnemyStatsAtLevel(enemyLevel));
                multiplier.StackMultiplierMultiplicative(enemyDamageMultiplier);

                damageDealt = (int)(DoSelectedDamageFormula(
					multiplier, enemyDamageMultiplier.GetFlatMultiplier(),
					GetPlayerStatsAtLevel(playerLevel),
					damageFormulaParamX,
					damageFormulaParamY,
					damageFormulaParamPow));		
				damageDealt = Mathf.Clamp(damageDealt, 1, int.MaxValue);
                #endregion // Formula Simulation

                #region Write Information
                buffer += string.Format(
					"~~Enemy Level {0} --> Player Level {1}~~\t\t{2} Health\n",
					enemyLevel, playerLevel,
					targetHealth);
				buffer += string.Format("> Damage Dealt: {0}\n",
					damageDealt);
				buffer += "\t- Percentage of target health: " + ((float)damageDealt / targetHealth).ToString("p1") + '\n';
				buffer += string.Format("\t- Number of hits required from full hp to kill unit: {0}\n\n",
					Mathf.Ceil(1f / ((float)damageDealt / targetHealth)));
                #endregion // Write Information
            }
		}
	}

    #region Helper Functions
    /// <summary>
    /// Fills only the base values of strength, magic and defence from the player's growth at the
    /// given level; health is computed separately by GetPlayerHealthAtLevel.
    /// </summary>
    private CombatAgent.CombatStats GetPlayerStatsAtLevel(int level)
	{
		return new CombatAgent.CombatStats
		{
			strStat = { baseValue = AddressableSingletonScriptableObject<GameConfig>.Instance.player.strength.GetStatValue(level) },
			magicStat = { baseValue = AddressableSingletonScriptableObject<GameConfig>.Instance.player.magic.GetStatValue(level) },
			defStat = { baseValue = AddressableSingletonScriptableObject<GameConfig>.Instance.player.def.GetStatValue(level) },
		};
	}
	/// <summary>
	/// Enemy magic is fixed at 0, and strength and defence come from enemyConfig, which must be
	/// non-null here.
	/// </summary>
	private CombatAgent.CombatStats GetEnemyStatsAtLevel(int level)
    {
		return new CombatAgent.CombatStats
        {
			strStat = { baseValue = enemyConfig.strength.GetStatValue(level) },
			magicStat = { baseValue = 0 },
			defStat = { baseValue = enemyConfig.def.GetStatValue(level) },
        };
    }
	private int GetPlayerHealthAtLevel(int level)
	{
		return AddressableSingletonScriptableObject<GameConfig>.Instance.player.health.GetStatValue(level);
	}
	private int GetEnemyHealthAtLevel(int level)
	{
		return enemyConfig.health.GetStatValue(level);
	}
	/// <summary>
	/// Sends the arguments to the CombatHelper formula that matches damageFormulaType; an unknown
	/// type returns -1, which the callers clamp up to 1.
	/// </summary>
	private float DoSelectedDamageFormula(IDamageMultiplier dmgMultiplier, float flatMultiplier, CombatAgent.CombatStats targetStats, float x, float y, float pow)
    {
        switch (damageFormulaType)
        {
			case DamageFormulaType.SUBTRACTIVE_DEF:
				return CombatHelper.DamageFormulaSubtractive(dmgMultiplier, flatMultiplier, targetStats, x);
			case DamageFormulaType.MULTIPLICATIVE_DEF:
				return CombatHelper.DamageFormulaMultiplicative(dmgMultiplier, flatMultiplier, targetStats, x);
			case DamageFormulaType.HYBRID_SUBTRACTIVE_MULTIPLICATIVE:
				return CombatHelper.DamageFormulaHybrid(dmgMultiplier, flatMultiplier, targetStats, x, y);
			case DamageFormulaType.HYBRID_POW_SUBTRACTIVE_MULTIPLICATIVE:
				return CombatHelper.DamageFormulaHybridPow(dmgMultiplier, flatMultiplier, targetStats, x, y, pow);
			default:
				return -1f;
        }
	}

    #endregion // Helper Functions
}
