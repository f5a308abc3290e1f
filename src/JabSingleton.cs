/*
 * One living instance of T. Instance gives it, making one on a new GameObject when none lives;
 * IsAlive tells whether one lives without making one.
 */
using UnityEngine;

public class JabSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
				s_instance = FindObjectOfType(typeof(T)) as T;
			if (s_instance == null)
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return s_instance;
		}
	}

	public static bool IsAlive
	{
		get { return s_instance != null || FindObjectOfType(typeof(T)) != null; }
	}

	protected virtual void Start()
	{
		if (s_instance == null)
			s_instance = this as T;
	}
}
