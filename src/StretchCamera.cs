/*
 * Fits the orthographic camera once in Awake by comparing the device's height-to-width ratio with
 * the 800 by 480 layout. It shows either the top or the side hover bars and writes scale terms
 * into the projection matrix.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

// Shift camera based on screen resolution
public class StretchCamera : MonoBehaviour
{
	[SerializeField]
	private GameObject _hoverLeft;
	[SerializeField]
	private GameObject _hoverRight;
	[SerializeField]
	private GameObject _hoverTop;
	float _width = 480;
	float _height = 800;
	float _maxVerticalDelta = .12f;
	float _maxHorizontalDelta = .04f;

	void Start()
	{

	}

	void Awake()
	{
		float standardAspect = _height / _width;
		float deviceAspect = (float)Screen.height / (float)Screen.width;
		float difference = standardAspect - deviceAspect;

		Camera camera = Camera.main;
		float projY = 1f / camera.orthographicSize;
		float projX = standardAspect * projY;
		if (difference < 0) 
		{
			_hoverLeft.SetActive(false);
			_hoverRight.SetActive(false);
			_hoverTop.SetActive(true);
			difference = Mathf.Abs(difference);
			if(difference > _maxVerticalDelta)
			{
				// For example, a 1080 by 2340 screen has ratio 2.167 and difference 0.5, so coeff
				// is 0.87 and the vertical scale shrinks. Differences up to 0.12 leave it
				// unchanged.
				var coeff = 1 - ((difference / 2f) - _maxVerticalDelta);
				projY *= Mathf.Abs(coeff);
			}
		}
		else
		{
			_hoverLeft.SetActive(true);
			_hoverRight.SetActive(true);
			_hoverTop.SetActive(false);
			difference = Mathf.Abs(difference);
			if(difference > _maxHorizontalDelta)
			{
				// For example, a 768 by 1024 screen has ratio 1.333 and difference 0.333, so coeff
				// is 0.873 and the horizontal scale shrinks by that factor.
				var coeff = 1 - ((difference / 2f) - _maxHorizontalDelta);
				projX = standardAspect * projY * coeff;
			}
			else
			{
				projX = standardAspect * projY;
			}
		}

		var projectionMatrix = camera.projectionMatrix;
		projectionMatrix.m00 = projX;
		projectionMatrix.m11 = projY;
		camera.projectionMatrix = projectionMatrix;
	}
}
