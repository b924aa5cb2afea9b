/*
 * Tapping opens the store details page for bundleId and passes utmSource as a URL-encoded install
 * referrer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AdsIcon : MonoBehaviour,IPointerClickHandler 
{
	public string bundleId;
	public string utmSource;
	public string iosID;

	public void OnPointerClick(PointerEventData eventData)
	{
		Application.OpenURL("market://details?id=" + bundleId + "&referrer=utm_source%3D" + utmSource);
	}
}
