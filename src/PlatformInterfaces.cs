/*
 * Contracts for platform services: achievements and stats, login, and database updates, where
 * results come back through string callbacks rather than return values.
 */
using System;

public interface IAchievements
{
	void UnlockAchievement( string achievementID, Action<string> callback );
	void UpdateStat( string statName, int amount, Action<string> callback );
}

public interface IAuthenticate
{
	void Login( Action<string> callback );
}

public interface IDatabase
{
	void UpdateDatabase();
}
