using UnityEngine;

/// <summary>
/// Base of the game's controllers: Unity's Update and FixedUpdate are handed to GameUpdate and
/// GameFixedUpdate, and Awake is there for a subclass to call.
/// </summary>
public abstract class SC_Game : MonoBehaviour
{
	protected void Awake()
	{
	}

	void Update()
	{
		GameUpdate();
	}

	void FixedUpdate()
	{
		GameFixedUpdate();
	}

	protected abstract void GameUpdate();

	protected abstract void GameFixedUpdate();
}
