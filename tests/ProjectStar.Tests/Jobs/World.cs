using System.Linq;
using HutongGames.PlayMaker;
using ProjectStar;
using Rewired;
using UnityEngine;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The scene objects the story jobs need in the overworld: objects with their PlayMaker state machines, built as the
    /// scene holds them, and player 1's moves.
    /// </summary>
    static class World
    {
        public static GameEntity Player1 => GameRun.Contexts.game.GetEntityWithPlayerId(0);

        /// <summary>A scene object, inactive until the caller has set it up, as the scene's data is all there before Awake.</summary>
        public static GameObject Object(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            return go;
        }

        /// <summary>A child object of a scene object, at the given offset from it.</summary>
        public static GameObject Child(GameObject parent, string name, Vector3 offset = default)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = offset;
            return go;
        }

        public static Vector3 Beside(float x) => Player1.transform.value.position + new Vector3(x, 0, 0);

        public static FsmState State(string name, params FsmStateAction[] actions) => new FsmState(null) { Name = name, Actions = actions };

        /// <summary>The transition the state takes on the event.</summary>
        public static FsmState On(this FsmState state, string fsmEvent, string toState)
        {
            state.Transitions = state.Transitions.Append(new FsmTransition { FsmEvent = FsmEvent.GetFsmEvent(fsmEvent), ToState = toState }).ToArray();
            return state;
        }

        public static FsmState Then(this FsmState state, string toState) => state.On("FINISHED", toState);

        /// <summary>The object's PlayMaker state machine, starting at the first state.</summary>
        public static PlayMakerFSM Fsm(GameObject go, bool manualUpdate, params FsmState[] states)
        {
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.Fsm.States = states;
            fsm.Fsm.StartState = states[0].Name;
            fsm.Fsm.ManualUpdate = manualUpdate;
            return fsm;
        }

        /// <summary>An attack event of the player's with a radial hitbox around them and no hit effect, as its animation event makes one.</summary>
        public static void RadialAttack(GameEntity player, float radius)
        {
            var attack = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
            attack.Init(player);
            attack.hitbox = new HitBoxData { hitboxType = HitboxType.RADIAL, radius = radius };
            attack.attackLayerMask = Constants.LayerMask.PlayerAttackables;
            attack.attackInfo.eventFlags |= CombatEventFlags.NO_HIT_VFX;
            GameRun.Contexts.combat.CreateAttackEvent(attack);
        }

        /// <summary>An interactable's detector: a trigger sphere on a child, as the interactable prefabs hold it.</summary>
        public static T Interactable<T>(GameObject go) where T : InteractableBehaviour
        {
            var interactable = go.AddComponent<T>();
            var detector = new GameObject("Detector");
            detector.transform.SetParent(go.transform, false);
            var sphere = detector.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 2f;
            detector.AddComponent<InteractableDetectorBehaviour>().mainObj = interactable;
            return interactable;
        }

        /// <summary>Player 1 walks right for the frames given, then stops.</summary>
        public static void WalkRight(this GameRun game, int frames)
        {
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 1);
            game.Frames(frames);
            ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 0);
            game.Frames(10);
        }

        /// <summary>Player 1 takes its melee weapon and swings at the enemy beside it until it falls, as the swing clip's hit event lands each swing.</summary>
        public static void SwingUntilKilled(this GameRun game, GameEntity enemy)
        {
            game.Press(RewiredConsts.Action.SwapWeapon);
            var swings = Player1.animator.value.GetComponent<PlayerAnimationEventBehaviour>();
            for (int i = 0; i < 20 && !enemy.isKilled; i++)
            {
                swings.DoAttackHit((int)SwingCode.SWING_1);
                game.Frames(3);
            }
        }

        public static void Press(this GameRun game, int action, int player = 0)
        {
            ReInput.SetButton(player, action, true);
            game.Frames(2);
            ReInput.SetButton(player, action, false);
            game.Frames(2);
        }
    }
}
