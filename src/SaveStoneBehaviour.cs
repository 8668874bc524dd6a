using Entitas.Unity;
using Gardaro;
using ProjectStar;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveStoneBehaviour : InteractableBehaviour
{
	public string stoneId => _stoneId;
	public List<Vector3> playerPositions
	{
		get
		{
			UpdatePlayerPositions();

			return _playerPositions;
		}
	}

	[HideInInspector] public bool killed;
	[HideInInspector] public bool frenzied;
	public Animator animator;
	[SerializeField] string _stoneId;
	[SerializeField, Tooltip("Mainly only used for demo scenes or specific save uses")] bool manualOverrideSaveStoneId;
	[SerializeField] string newSaveStoneId;

	public DestructibleBehaviour destructible;
	public SummonPlayerInteractableBehaviour summonPlayerInteractable;

	float dialogueOffset = 1.28f;
	float savePromptTimeCounter;
	bool validDialogueReactSource;

	float downtime;
	bool savePrompted;

	List<Vector3> _playerPositions = new List<Vector3>();

	public Collider coll;

	[Range(0, 3)] public float spawnRadius;
	[Range(0, 360)] public int spawnPivotAngle = 90;
	[Range(0, 180)] public int spawnAngle;
	public bool adhereToSpawnPtSinglePlayerSpawn;

	void UpdatePlayerPositions()
	{
		_playerPositions.Clear();
		Vector3 pivot = Quaternion.Euler(0f, spawnPivotAngle, 0f) * Vector3.right;
		Vector3 right = Quaternion.Euler(0f, spawnAngle * 0.5f, 0f) * pivot;
		Vector3 left = Quaternion.Euler(0f, spawnAngle * -0.5f, 0f) * pivot;
		_playerPositions.Add(transform.position + right * spawnRadius);
		_playerPositions.Add(transform.position + left * spawnRadius);
		_playerPositions.Add(transform.position + (right * 0.5f + left * 0.5f) * spawnRadius);
	}

	protected override void Awake()
	{
		base.Awake();
		destructible.OnHit.AddListener((DestructibleOnHitInfo onHitData) => { OnHit(onHitData); });
		destructible.OnDead.AddListener((GameObject obj) => { OnKilled(); });
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		killed = false;
		frenzied = false;
		coll.enabled = true;
		GetComponent<SaveParrotAnimationEventBehaviour>().FadeInSaveParrot(0);
		animator.Play(AnimatorHash.IdleState);
		if(summonPlayerInteractable.GetLinkedEntity() != null)
		{
			summonPlayerInteractable.GetLinkedEntity().interactable.enabledState = true;
		}
		summonPlayerInteractable.gameObject.SetActive(true);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		animator.WriteDefaultValues();
	}

	protected override void Link(GameEntity e)
	{
		base.Link(e);
		e.AddSaveStone(this);
		e.AddAnimator(animator);
		e.AddRendererTinter(GetComponent<SpriteRendererTinter>());
		e.AddIntCounter(0);
		e.AddWorldUIButtonAnchorPosOffset(new Vector2(112, 205), Vector2.zero);
		e.AddMapIconDisplayLink(MapIconType.SaveParrot, e);
	}

	protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
	{
		return WorldUIButton.ButtonIcon.SaveStone;
	}

	public override float GetDowntimeDuration()
	{
		return downtime;
	}

	public void Activate()
	{
		frenzied = false;
		savePrompted = false;
		animator.SetBool(AnimatorHash.Frenzied, false);
	}

	public void Deactivate()
	{
		frenzied = true;
		savePrompted = false;
		animator.SetBool(AnimatorHash.Frenzied, true);

		foreach(var obj in currentObjs)
		{
			if(obj.hasPlayerId)
			{
				AddReactDialogueHelper(AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.inDanger);
				return;
			}
		}
	}

	public override void OnInteract(GameEntity e)
	{
		GameEntity linkedEntity = GetLinkedEntity();
		Contexts.sharedInstance.game.CreateEntity().AddRestTriggeredEvent(e, linkedEntity);

		downtime = AddressableSingletonScriptableObject<GameConfig>.Instance.interactableConfig.restPortalInteractableDownTime;

		if (AllowFlagSuccessfulInteraction())
		{
			FlagSuccessfulInteraction();

			GameEntity linkedEntities = summonPlayerInteractable.GetLinkedEntity();
			if (!linkedEntities.isInactive)
				linkedEntities.interactable.enabledState = false;
		}
	}

	bool AllowFlagSuccessfulInteraction()
	{
		HashSet<GameEntity> activeCollidedEntities = GetLinkedEntity().triggerHashSet.hashSet;
		int numActivePlayersInSaveStoneZone = 0;
		int numSleepingPlayers = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerSleepingSaveStone).count;
		foreach (GameEntity collidedEntity in activeCollidedEntities)
		{
			if (collidedEntity?.hasPlayerId == true && !collidedEntity.isKilled) numActivePlayersInSaveStoneZone++;
		}

		return numActivePlayersInSaveStoneZone < 2 || numSleepingPlayers > 0;
	}

	void OnHit(DestructibleOnHitInfo onHitData)
	{
		GameEntity linkedEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(gameObject);
		animator.SetTrigger(AnimatorHash.HitState);
		linkedEntity.ReplaceTint(	AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig.tintType,
									AddressableSingletonScriptableObject<HitTintElementDatabase>.Instance.defaultTint, 0.2f);
		if (frenzied || linkedEntity.intCounter.value == 0)
		{
			onHitData.target.health.value++;
		}
		downtime = 0.22f;

		FlagSuccessfulInteraction();
		summonPlayerInteractable.FlagSuccessfulInteraction();

		if (linkedEntity.hasInteractableStatus)
		{
			summonPlayerInteractable.GetLinkedEntity().interactable.enabledState = false;
		}

		AddReactDialogueHelper(AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.onhit);
	}

	public override void OnTriggerEnterTriggered(Collider other)
	{
		base.OnTriggerEnterTriggered(other);
		savePrompted = false;
		validDialogueReactSource = true;

		ResetSavePromptCounter();
		StopCoroutine("InactiveTimer");
		StartCoroutine(InactiveTimer());

		if (frenzied)
		{
			AddReactDialogueHelper(AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.inDanger);
		}

		ForceInteractivityAvailable();
	}

	protected override void OnInteractivityPostDowntimeReactivated()
	{
		base.OnInteractivityPostDowntimeReactivated();

		GameEntity linkedEntities = summonPlayerInteractable.GetLinkedEntity();
		if(linkedEntities != null)
		{
			if (!linkedEntities.isInactive)
				linkedEntities.interactable.enabledState = true;
		}
		downtime = 0;
	}
	public override void OnTriggerExitTriggered(Collider other)
	{
		base.OnTriggerExitTriggered(other);

		savePrompted = false;
		validDialogueReactSource = false;

		StopCoroutine("InactiveTimer");
	}

	void OnKilled()
	{
		AddReactDialogueHelper(AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.onkilled);
		killed = true;
		validDialogueReactSource = false;
		animator.SetTrigger(AnimatorHash.IsDead);
		StopCoroutine("InactiveTimer");
		coll.enabled = false;

		summonPlayerInteractable.GetLinkedEntity().interactable.enabledState = false;
		summonPlayerInteractable.gameObject.SetActive(false);
	}

	IEnumerator InactiveTimer()
	{
		while (validDialogueReactSource)
		{
			if (savePromptTimeCounter <= 0)
			{
				savePrompted = true;
				AddReactDialogueHelper(AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.savePrompt);
			}
			else
			{
				savePromptTimeCounter -= Time.deltaTime;
			}
			yield return null;
		}
	}

	public void AddReactDialogueHelper(ReactDialogueInfo dialogueInfo)
	{
		if (killed || !gameObject.activeInHierarchy) return;

		Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(dialogueInfo, gameObject, dialogueOffset, null);
		ResetSavePromptCounter();
	}

	void ResetSavePromptCounter()
	{
		var savePromptConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.saveStoneDialogueReact.savePrompt;
		savePromptTimeCounter = savePrompted ? savePromptConfig.delay * 2 : savePromptConfig.delay;
	}
#if UNITY_EDITOR
	void Reset()
	{
		coll = GetComponent<CapsuleCollider>();
	}
#endif
}
