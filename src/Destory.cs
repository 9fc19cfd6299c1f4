/*
 * Destroys its GameObject destoryTime seconds (0.65 by default) after Start runs.
 */
using System;
using UnityEngine;

public class Destory : MonoBehaviour
{
	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject, this.destoryTime);
	}

	private void Update()
	{
	}

	public float destoryTime = 0.65f;
}
