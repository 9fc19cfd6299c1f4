/*
 * Makes every active child renderer whose material has a _TintColor pulse its alpha between 0 and
 * 1 each frame, after an optional start delay. OnEnable and either Reset overload restart the
 * timer. A duration of 0.01 or more deactivates the object once delay plus duration has elapsed,
 * and OnDisable sets alpha back to 1.
 */
using System;
using UnityEngine;

public class AlphaFlash : MonoBehaviour
{
	private void Awake()
	{
		this.subRenderers = base.transform.GetComponentsInChildren<Renderer>();
	}

	private void OnEnable()
	{
		this.startTime = Time.time;
	}

	public void Reset(float delay)
	{
		this.delayStart = delay;
		this.startTime = Time.time;
	}

	public void Reset(float delay, float duration)
	{
		this.delayStart = delay;
		this.duration = duration;
		this.startTime = Time.time;
	}

	private void OnDisable()
	{
		this.SetAlpha(1f);
	}

	private void SetAlpha(float alpha)
	{
		foreach (Renderer renderer in this.subRenderers)
		{
			if (renderer.gameObject.activeSelf && renderer.material.HasProperty("_TintColor"))
			{
				this.color = renderer.material.GetColor("_TintColor");
				this.color.a = alpha;
				renderer.material.SetColor("_TintColor", this.color);
			}
		}
	}

	private void Update()
	{
		if (Time.time < this.startTime + this.delayStart)
		{
			return;
		}
		// Durations under 0.01 turn off the auto-hide. With delay 1 and duration 2, the object
		// deactivates just over 3 s after the timer restarts.
		if (this.duration >= 0.01f && Time.time > this.startTime + this.delayStart + this.duration)
		{
			base.gameObject.SetActive(false);
			return;
		}
		if (this.isIncrease)
		{
			this.alpha += Time.deltaTime * this.speed;
			if (this.alpha >= 1f)
			{
				this.alpha = 1f;
				this.isIncrease = false;
			}
		}
		else
		{
			this.alpha -= Time.deltaTime * this.speed;
			if (this.alpha <= 0f)
			{
				this.alpha = 0f;
				this.isIncrease = true;
			}
		}
		this.SetAlpha(this.alpha);
	}

	public float delayStart;

	public float duration;

	[Range(0.5f, 10f)]
	public float speed = 3f;

	private Renderer[] subRenderers;

	private float alpha = 1f;

	private bool isIncrease;

	private Color color;

	private float startTime;
}
