/*
 * Spawns an attack-tell visual over a monster when it gains the attacking flag while holding a
 * melee attack command. The collector gathers Attacking additions, Filter rechecks them, and
 * Execute spawns the tell prefab named in the command's config at the monster's position, scales
 * it, and links its GUI entity to the monster so the tell follows it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NOTE: Read only at the moment
/// </summary>
[Game]
public class AttachMeleeAttackTell : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private GameContext gameContext;
    private GameObject go;
    public AttachMeleeAttackTell(Contexts contexts) : base(contexts.game)
    {
        gameContext = contexts.game;
    }

    public void Initialize()
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            if (entity.hasMeleeAttackCommand)
            {
                MeleeAttackCommandComponent attackCommand = entity.meleeAttackCommand;
                AttackTellView attackTellView = null;
                // The tell needs both the require flag and a prefab reference; if either is
                // missing nothing is spawned, attackTellView stays null and the linking block is
                // skipped.
                if (attackCommand.config.requireAttackTell && attackCommand.config.AttackTell != null)
                {
                    GameObject tellGO = GameObjectManager.Instance.Spawn(attackCommand.config.AttackTell.name);
                    tellGO.SetActive(true);
                    tellGO.transform.position = entity.transform.value.position;
                    attackTellView = tellGO.GetComponent<AttackTellView>();


                    // Multiplies the spawned object's current scale by the config factor, e.g. a
                    // prefab scale of 2 with a scale of 1.5 gives 3.
                    tellGO.transform.localScale *= attackCommand.config.scale;
                    attackTellView.SetData(attackCommand.config.direction, 120f, 0.8f, entity);
                }

                if (attackTellView != null)
                {
                    // The zero offset keeps the tell's GUI entity on the monster's own transform
                    // position.
                    var gui = attackTellView.GetLinkedEntity();
                    gui.AddGameEntityId(entity.id.value);
                    gui.AddPositionAttach(entity.transform.value, Vector3.zero);
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // A monster whose attacking flag was cleared again before Execute runs is dropped here.
        return entity.isMonster && entity.isAttacking;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Attacking);
    }
}
