/*
 * Pools worker objects as static state under a given root. Init pre-creates 30 inactive workers,
 * Pop hands one out and creates another when the queue is empty, and Push deactivates one and
 * queues it again. Count is workers handed out minus workers returned, read elsewhere as the
 * number on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PersonPool
{
	public static int Count = 0;
	private static Queue<GameObject> list = new Queue<GameObject>();

	/// <summary>
	/// 初始化员工池
	/// </summary>
	public static void Init(Transform root)
	{
		for (int i = 0; i < 30; i++)
		{
			// Needs GameUI.instance and its prefab set beforehand.
			list.Enqueue(Util.InstantiateLayer(GameUI.instance.personPrefab, root));
		}

		foreach (GameObject item in list)
		{
			item.name = "unuse";
			item.SetActive(false);
		}
	}

	public static GameObject Pop(Transform root)
	{
		// Counted before returning, so after Pop the count includes the new worker; GameUI.New
		// subtracts 1 for that reason.
		Count ++;
		if (list.Count == 0)
		{
            list.Enqueue(Util.InstantiateLayer(GameUI.instance.personPrefab, root));
		}

		// The caller activates it.
		GameObject go = list.Dequeue();
		go.name = "man";
		return go;
	}

	public static void Push(GameObject person)
	{
        Count--;
		person.SetActive(false);
		person.name = "unuse";
		list.Enqueue(person);
		// Removal from Man.mans keeps pooled workers out of GameUI's per-frame depth loop.
		if (Man.mans.Contains(person.GetComponent<Man>()))
		{
			Man.mans.Remove(person.GetComponent<Man>());
		}
	}

}
