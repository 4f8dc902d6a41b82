/*
 * Switches a lamp's light and emissive glow in response to a Switch's on and off events. Light
 * intensity is tweened over tweenTime with DOTween, while the emission color changes instantly.
 * Every part is optional: a missing light, renderer or controller just skips its step.
 */
using DG.Tweening;
using UnityEngine;

public class Lamp : MonoBehaviour {
	[SerializeField] Light lightToSwitch;
	[SerializeField] MeshRenderer rendererWithEmissive;
	[SerializeField] Switch controller;

	[SerializeField] Color turnedOnEmissionColor = Color.white;
	[SerializeField] Color turnedOffEmissionColor = Color.black;

	[SerializeField] float tweenTime = .5f;
	[SerializeField] float turnedOnIntensity = 1;
	[SerializeField] float turnedOffIntensity = 0;
	[SerializeField] float turnedOnHDRIntensity = 2;

	string emmisionKeyWord = "_EmissionColor";

	Material materialInstance;

	void Start() {
		if (controller != null) {
			controller.OnSwitchOn += OnSwitchOn;
			controller.OnSwitchOff += OnSwitchOff;
		}
		if (rendererWithEmissive != null) {
			// The renderer's own copy of its material is used, so changing the emission does not
			// affect other renderers that share the original material.
			materialInstance = rendererWithEmissive.material;
			rendererWithEmissive.material = materialInstance;
		}
	}

	void OnDestroy() {
		if (controller != null) {
			controller.OnSwitchOn -= OnSwitchOn;
			controller.OnSwitchOff -= OnSwitchOff;
		}
		if (materialInstance != null) {
			Destroy(materialInstance);
		}
	}

	void OnSwitchOn() {
		if (materialInstance != null) {
			// The on color is scaled by 2 to the power turnedOnHDRIntensity; the default of 2
			// makes it four times brighter.
			materialInstance.SetColor(emmisionKeyWord, turnedOnEmissionColor * Mathf.Pow(2, turnedOnHDRIntensity));
		}
		if (lightToSwitch != null) {
			// A new tween is started on each switch event without stopping any earlier tween.
			lightToSwitch.DOIntensity(turnedOnIntensity, tweenTime);
		}
	}

	void OnSwitchOff() {
		if (materialInstance != null) {
			materialInstance.SetColor(emmisionKeyWord, turnedOffEmissionColor);
		}
		if (lightToSwitch != null) {
			lightToSwitch.DOIntensity(turnedOffIntensity, tweenTime);
		}
	}
}
