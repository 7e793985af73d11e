using UnityEngine;

public class CreditController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Leaves the credits screen through the shared GameManager.
	/// </summary>
	public void GoToTitle()
	{
		SingletonMonoBehaviour<GameManager>.Instance.GoToTitle();
	}
}
