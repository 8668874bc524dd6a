/*
 * Drives PlayMaker quest FSMs on four schedules. FSMs with neither the every-frame nor the
 * this-frame tag share a single update per frame in round-robin order. Every-frame FSMs update on
 * each call, and this-frame FSMs update once and lose their tag. Next-frame FSMs are retagged as
 * this-frame, so they run on the following call. A next-frame tag keeps an entity out of the
 * every-frame and this-frame groups until it is promoted.
 */
using Entitas;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using System.Collections.Generic;

public class UpdateQuestFsmSystem : IExecuteSystem {
    private IGroup<GameEntity> entities;
    private IGroup<GameEntity> everyFrameEntities;
    private IGroup<GameEntity> thisFrameEntities;
    private IGroup<GameEntity> nextFrameEntities;
    private List<GameEntity> buffer;
    private List<GameEntity> everyFrameBuffer;
    private List<GameEntity> thisFrameBuffer;
    private List<GameEntity> nextFrameBuffer;
    private int currRoundRobinIndex;

    public UpdateQuestFsmSystem(Contexts contexts) {
        entities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
            GameMatcher.QuestFsm
        ).NoneOf(
			GameMatcher.QuestFsmUpdateEveryFrame,
			GameMatcher.QuestFsmUpdateThisFrame));
        everyFrameEntities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
            GameMatcher.QuestFsm,
            GameMatcher.QuestFsmUpdateEveryFrame
        ).NoneOf(GameMatcher.QuestFsmUpdateNextFrame));
        thisFrameEntities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
            GameMatcher.QuestFsm,
            GameMatcher.QuestFsmUpdateThisFrame
        ).NoneOf(GameMatcher.QuestFsmUpdateNextFrame));
        nextFrameEntities = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
            GameMatcher.QuestFsm,
            GameMatcher.QuestFsmUpdateNextFrame
        ));
        // GetEntities refills these lists as snapshots, so flags can be changed inside the loops
        // below without disturbing iteration.
        buffer = new List<GameEntity>(80);
        everyFrameBuffer = new List<GameEntity>(16);
        thisFrameBuffer = new List<GameEntity>(8);
        nextFrameBuffer = new List<GameEntity>(4);
    }

    public void Execute() {
        // round robin here; 
        // every frame does not work for now, because executing almost everything in 1 frame collectively means all actions executes on the same frame
        // which might lead to missing action invocations if actual relevant code only invokes them every other frame
        entities.GetEntities(buffer);
        if (buffer.Count > 0) {
            // Wrapping before indexing keeps the index valid when the group shrinks: with 3
            // entities and an index of 5, the next update goes to entity 2.
            currRoundRobinIndex %= buffer.Count;
            buffer[currRoundRobinIndex].questFsm.value.Fsm.Update();
            currRoundRobinIndex++;
        }

        everyFrameEntities.GetEntities(everyFrameBuffer);
        for (int i = 0; i < everyFrameBuffer.Count; i++) {
            var queueFsm = everyFrameBuffer[i].questFsm.value;
            queueFsm.Fsm.Update();
        }

        thisFrameEntities.GetEntities(thisFrameBuffer);
        for (int i = 0; i < thisFrameBuffer.Count; i++) {
            var queueFsm = thisFrameBuffer[i];
            queueFsm.questFsm.value.Fsm.Update();
            // Clearing after the update makes this schedule fire exactly once.
            queueFsm.isQuestFsmUpdateThisFrame = false;
        }

        nextFrameEntities.GetEntities(nextFrameBuffer);
        for(int i = 0; i < nextFrameBuffer.Count; i++){
            var entity = nextFrameBuffer[i];
            // Promotion runs after the this-frame pass, so a promoted FSM waits until the next
            // Execute instead of updating immediately.
            entity.isQuestFsmUpdateNextFrame = false;
            entity.isQuestFsmUpdateThisFrame = true;
        }
    }
}
