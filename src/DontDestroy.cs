/*
 * Keeps the first instance's object across scene loads and destroys later duplicates.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	private static DontDestroy _instance;

	private void Awake()
	{
		if (!_instance)
		{
			DontDestroy._instance = this;
		}
		else
		{
			Object.Destroy(base.gameObject);
		}
		Object.DontDestroyOnLoad(base.gameObject);
	}
}
