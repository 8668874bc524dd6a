using Entitas;

/// <summary>
/// Targets is an array, so a single call handles every entity hit.
/// </summary>
public interface IAoeCastHit
{
	void OnAoeHit( GameEntity source, GameEntity[] targets, GameEntity aoeEntity );
}

public interface IAoeTick
{
	void OnAoeTick( GameEntity source, GameEntity[] targets, GameEntity aoeEntity );
}

#if false // repeats: IAttackInfo is built from CombatData.cs, the IBuff* interfaces from CombatTimedBuff.cs
public interface IAttackInfo
{
	AttackEventInfo GetAttackEventInfo();
}

/// <summary>
/// IBuffStart, IBuffRefresh, IBuffTick and IBuffEnd each take the buff and the target it is applied
/// to.
/// </summary>
public interface IBuffEnd
{
	void OnBuffEnd( CombatTimedBuff buff, GameEntity target );
}

public interface IBuffRefresh
{
	void OnBuffRefresh( CombatTimedBuff buff, GameEntity target );
}

public interface IBuffStart
{
	void OnBuffStart( CombatTimedBuff buff, GameEntity target );
}

public interface IBuffTick
{
	void OnBuffTick( CombatTimedBuff buff, GameEntity target );
}
#endif

public interface ICombatAgentHealthListener
{
	/// <summary>
	/// Both the old and new health are passed, so listeners can work out the change.
	/// </summary>
	void OnCombatAgentHealthChange( int prevHealth, int currHealth );
}

public interface ICombatEffect
{
	/// <summary>
	/// The combat log is passed in so the effect can record what it did.
	/// </summary>
	void ProcessCombatEffect( CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog );
}

public interface IDamageMultiplier
{
	/// <summary>
	/// One multiplier each for strength, magic and defence.
	/// </summary>
	float GetStrMultiplier();
	float GetMagicMultiplier();
	float GetDefMultiplier();
}

public interface IOnCastEffect
{
	void ProcessOnCastEffect( AttackEventInfo attackEventInfo );
}

public interface IPlayableEffect
{
	void Play( AttackEventInfo attackEventInfo );
}

public interface IPostAttackEffect
{
	void ProcessPostAttackEffect( CombatContext context, AttackEventInfo attack );
}

public interface IPreAttackEffect
{
	void ProcessPreAttackEffect( CombatContext context, AttackEventInfo attack );
}

public interface IPreCombatEffect
{
	/// <summary>
	/// Takes a CombatEvent, where the post-attack and pre-attack effects take AttackEventInfo
	/// instead.
	/// </summary>
	void ProcessPreCombatEffect( CombatContext context, GameEntity source, GameEntity target, CombatEvent combatEvent );
}

public interface IPreprocessingEffect
{
	/// <summary>
	/// The proxy entity is passed separately from the source.
	/// </summary>
	void ProcessPreprocessingEffect( GameEntity source, GameEntity[] targets, GameEntity proxy, AttackEventInfo attack );
}

public interface IProjectileDestroy
{
	void OnProjectileDestroy( GameEntity source, GameEntity projectileEntity );
}

public interface IProjectileEnter
{
	void TriggerEnter( GameEntity source, GameEntity target, GameEntity projectileEntity );
}

public interface IProjectileExit
{
	void TriggerExit( GameEntity source, GameEntity target, GameEntity projectileEntity );
}

public interface IProjectileTick
{
	void TriggerTick( GameEntity source, GameEntity target, GameEntity projectileEntity );
}
