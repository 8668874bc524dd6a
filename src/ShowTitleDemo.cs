using ProjectStar;
using UnityEngine;

/// <summary>
/// Stays active only in demo builds; it is switched off during Awake so it never shows in full
/// builds.
/// </summary>
public class ShowTitleDemo : MonoBehaviour {
	void Awake() {
		// Enable this object only if it is demo version
		if(!AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode ) {
			gameObject.SetActive( false );
		}
	}
}
