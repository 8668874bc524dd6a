using System;
using UnityEngine;

#if UNITY_SWITCH
using Cysharp.Threading.Tasks;
using Epic.OnlineServices;
using PlayEveryWare.EpicOnlineServices;
using Sigtrap.Relays;

public class EOSGameService : MonoBehaviour, IAuthenticate
{
    private Action<string> loginCallback;

    void Awake()
    {
        Debug.Log($"EOSGameService: Awake. Time = {DateTime.Now.TimeOfDay} - {DateTime.Now.Millisecond}");
    }

    private void OnApplicationQuit()
    {
        AsyncEventRelays.QuitEvent.Invoke();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
	
    public void Login(Action<string> callback)
    {
        loginCallback = callback;
    }
}
#else
public class EOSGameService : MonoBehaviour, IAuthenticate
{
    private Action<string> loginCallback;

    void Awake()
    {
    }

    private void OnApplicationQuit()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Login(Action<string> callback)
    {
    }
}
#endif
