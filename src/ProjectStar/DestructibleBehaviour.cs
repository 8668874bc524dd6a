/*
 * Two plain data holders: one pairs a hit target entity with its combat event flags, and a
 * serializable one holds a destructible's flags, its hit points and maximum, and its loot table.
 */
using UnityEngine;
using Entitas;
using Cinemachine;
using DG.Tweening;

namespace ProjectStar
{
    public class DestructibleOnHitInfo
    {
        public GameEntity target;
        public CombatEventFlags combatEventFlags;

        public DestructibleOnHitInfo(GameEntity target, CombatEventFlags combatEventFlags)
        {
            this.target = target;
            this.combatEventFlags = combatEventFlags;
        }
    }
    
    [System.Serializable]
    public class DestructibleInfo
    {
        public bool isParrot;
        public bool endlessHits;

        /// <summary>
        /// Hidden in the Inspector and initialized to 1 separately from maxHp, which is the value
        /// exposed for editing.
        /// </summary>
        [HideInInspector] public int hp = 1;
        public int maxHp = 1;

        public LootTable lootTable;
    }
}
