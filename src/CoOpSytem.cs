/*
 * When co-op start is enabled, waits two seconds and asks the controller manager to run player-2
 * assignment. On success it spawns a second player beside the main one, with player ID 1, and adds
 * it to the camera target group.
 */
using Gardaro;
using Rewired;
using UnityEngine;

public class CoOpSytem : SingletonMonoBehaviour<CoOpSytem>
{
    [HideInInspector]
    public int playerNum = 1;

    [SerializeField]
    GameObject player;

    public bool StartCoOpMode = false;

    GameObject mainObj;

    // Use this for initialization
    void Start()
    {
        // Found by name; the success callback uses its parent both as the spawn parent and to find
        // the target group.
        mainObj = GameObject.Find("Player_Character");

        if (StartCoOpMode)
        {
            StartCoroutine(GetInput());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    System.Collections.IEnumerator GetInput()
    {
        yield return new WaitForSeconds(2);
        StartP2Prompt();
    }

    void StartP2Prompt()
    {
        ControllerManager.Instance.StartPlayer2Assignment((success) => {

            if (success)
            {
                GameObject player2Obj = Instantiate(player, mainObj.transform.parent);
                player2Obj.GetComponent<ProjectStar.PlayerBehaviour>().playerID = 1;
                playerNum = 2;

                // Weight 1 and radius 0 are passed for the new member.
                mainObj.transform.parent.GetComponentInChildren<Cinemachine.CinemachineTargetGroup>().AddMember(player2Obj.transform, 1, 0);
            }
        });
    }

}
