using Rewired;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Spells and mana: a spell obtained and equipped in a slot, cast from its button as the cast clip's event fires it.</summary>
    public class SpellTests
    {
        [Fact]
        public void ASpellEquippedAndCastSpendsManaAndSpawnsItsEffect()
        {
            UnitSpawner spawner = null;
            // A slime 1.5 units from the origin, inside the effect's reach.
            using var game = Overworld.Enter(root => spawner = Overworld.Spawner(root, new Vector3(1.5f, 0, 0), "Units/Slime"));
            var player = Overworld.Player(0);
            var enemy = Overworld.Enemy(spawner);
            var config = (SpellConfig)SpellConfigDatabase.Instance.GetEntry("spell-spark");
            var level = (SpellLevelConfig)config.GetConfigAtLevel(1);

            // Obtained (as a chest or quest gives it), then put in the second slot as the magic menu does.
            GameRun.Contexts.game.CreateAddNewSpellCommand(config, out _, out _);
            game.Frames(2);
            var spell = GameRun.Contexts.game.GetSpell(config.Guid);
            Assert.NotNull(spell);
            // The Spell02 slot maps to animator slot index 1.
            Assert.True(player.equippedSpells.value.EquipSpell(spell, Action.Spell02));
            int mana = player.mana.value.currValue, health = enemy.combatAgent.value.health.currValue;

            ReInput.SetButton(0, Action.Spell02, true);
            game.Frames(2);
            // Released before the clip's event fires; the cast still goes through.
            ReInput.SetButton(0, Action.Spell02, false);
            Assert.Equal(1, player.animator.value.GetInteger(AnimatorHash.CastSpellSlot));
            // The cast clip's event.
            player.animator.value.GetComponent<PlayerAnimationEventBehaviour>().Spell_DoCast();

            Assert.Equal(mana - level.manaCost, player.mana.value.currValue);
            var effect = Assert.Single(GameRun.Contexts.game.GetGroup(GameMatcher.AoeInfo).GetEntities());
            Assert.Equal(player, effect.aoeInfo.value.source);
            // The effect spawns at the caster's position.
            Assert.Equal(player.transform.value.position, effect.transform.value.position);
            game.Frames(5);
            Assert.True(enemy.combatAgent.value.health.currValue < health);
            game.AssertNoException();
        }

        [Fact]
        public void WithoutEnoughManaACastSpendsNothingAndSpawnsNoEffect()
        {
            using var game = Overworld.Enter();
            var player = Overworld.Player(0);
            var config = (SpellConfig)SpellConfigDatabase.Instance.GetEntry("spell-spark");
            GameRun.Contexts.game.CreateAddNewSpellCommand(config, out _, out _);
            game.Frames(2);
            player.equippedSpells.value.EquipSpell(GameRun.Contexts.game.GetSpell(config.Guid), Action.Spell01);
            // One mana short of the cost.
            player.mana.value.currValue = ((SpellLevelConfig)config.GetConfigAtLevel(1)).manaCost - 1;

            // Slot index 0 is the Spell01 slot the spell was put in.
            player.animator.value.GetComponent<PlayerAnimationEventBehaviour>().CastSpell(0);
            game.Frames(2);
            Assert.Equal(((SpellLevelConfig)config.GetConfigAtLevel(1)).manaCost - 1, player.mana.value.currValue);
            Assert.Empty(GameRun.Contexts.game.GetGroup(GameMatcher.AoeInfo).GetEntities());
            game.AssertNoException();
        }
    }
}
