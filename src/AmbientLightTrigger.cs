/*
 * When a collider under the player enters this trigger, blends the scene's ambient sky, equator
 * and ground colors from their current values to this trigger's serialized colors over
 * changeSeconds, shaped by an animation curve. Every instance listens to one shared static event.
 * Activating a trigger stops any blend that another trigger is running, which leaves the lighting
 * at the partial colors it had reached. The new blend then starts from those colors.
 */
using System;
using System.Collections;
using UnityEngine;
using LanleTix;

public class AmbientLightTrigger : MonoBehaviour
{
	[SerializeField]
	[ColorUsage(false, true)]
	private Color skyColor;

	[SerializeField]
	[ColorUsage(false, true)]
	private Color equatorColor;

	[SerializeField]
	[ColorUsage(false, true)]
	private Color groundColor;

	[SerializeField]
	private float changeSeconds;

	[SerializeField]
	private AnimationCurve changeCurveOverNormalizedTime;

	private int PlayerTriggeredCount { get; set; }

	private Color BeginSkyColor { get; set; }

	private Color BeginGroundColor { get; set; }

	private Color BeginEquatorColor { get; set; }

	private Coroutine ExecutionCoroutine { get; set; }

	/// <summary>
	/// Static, so each instance hears every activation. OnDestroy unsubscribes so the event holds
	/// no destroyed triggers.
	/// </summary>
	private static event Action<AmbientLightTrigger> TriggerActivated;

	protected virtual void Awake()
	{
		TriggerActivated += HandleOnTriggerActivated;
	}

	protected virtual void OnDestroy()
	{
		TriggerActivated -= HandleOnTriggerActivated;
	}

	protected virtual void OnTriggerEnter(Collider collider)
	{
		// A blend that is already running blocks a restart. Only colliders that pass HasParent
		// against Player.Me's transform start one.
		if (ExecutionCoroutine == null && Player.Me != null && collider.transform.HasParent(Player.Me.transform))
		{
			ExecutionCoroutine = StartCoroutine(ExecutionRoutine());
			AmbientLightTrigger.TriggerActivated?.Invoke(this);
		}
	}

	private IEnumerator ExecutionRoutine()
	{
		float currentTimer = 0f;
		BeginSkyColor = RenderSettings.ambientSkyColor;
		BeginGroundColor = RenderSettings.ambientGroundColor;
		BeginEquatorColor = RenderSettings.ambientEquatorColor;
		// Example: with changeSeconds 2 and frames 0.5 s apart, the ratios are 0, 0.25, 0.5 and
		// 0.75, and the call after the loop forces 1. With changeSeconds 0 the loop is skipped and
		// the target colors apply at once.
		while (currentTimer < changeSeconds)
		{
			UpdateAmbientLightColor(currentTimer / changeSeconds);
			yield return null;
			currentTimer += Time.deltaTime;
		}
		UpdateAmbientLightColor(1f);
		ExecutionCoroutine = null;
	}

	private void UpdateAmbientLightColor(float timeRatio)
	{
		float t = changeCurveOverNormalizedTime.Evaluate(timeRatio);
		RenderSettings.ambientSkyColor = Color.Lerp(BeginSkyColor, skyColor, t);
		RenderSettings.ambientEquatorColor = Color.Lerp(BeginEquatorColor, equatorColor, t);
		RenderSettings.ambientGroundColor = Color.Lerp(BeginGroundColor, groundColor, t);
	}

	private void HandleOnTriggerActivated(AmbientLightTrigger ambientLightTrigger)
	{
		if (!(ambientLightTrigger == this) && ExecutionCoroutine != null)
		{
			StopCoroutine(ExecutionCoroutine);
			ExecutionCoroutine = null;
		}
	}
}
