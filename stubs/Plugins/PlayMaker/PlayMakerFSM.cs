// Stand-in for PlayMaker's component (PlayMakerFSM) that owns and drives an Fsm.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Starts its machine at Start, restarts it on enable when RestartOnEnable is set (or when it was
/// reinitialized while off), and updates it every frame unless the machine is updated by hand.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField] Fsm fsm = new Fsm();
    bool startCalled;

    public Fsm Fsm
    {
        get { return fsm; }
        set { fsm = value; Bind(); }
    }

    public FsmState[] FsmStates => fsm.States;

    void Bind()
    {
        fsm.Owner = this;
        fsm.GameObject = gameObject;
    }

    void Awake() => Bind();

    void OnEnable()
    {
        if (startCalled && (!fsm.Started || fsm.RestartOnEnable)) fsm.Start();
    }

    void Start()
    {
        startCalled = true;
        if (!fsm.Started) fsm.Start();
    }

    void Update()
    {
        if (!fsm.ManualUpdate) fsm.Update();
    }

    public void SetState(string stateName) => fsm.SetState(stateName);
}

