/*
 * Slides the stand right at two units per second while the device tilts past 0.8 on x or the A key
 * is held, until its x reaches rightBounce. A tap with the camera part selected shows the placed
 * part, removes the part from the inventory and sets partPlaced.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level096Stand : MonoBehaviour, IPointerClickHandler {

	public float rightBounce;
	public bool partPlaced;
	Vector3 targetPosition;
	public Entity cameraPart;
	public GameObject cameraPartPlaced;
	float dragSpeed = 2;

	void Start () {}

	void Update() {
		// The bound is checked before the step, so the last frame can carry x slightly past
		// rightBounce.
		if (transform.position.x < rightBounce) {
			if (Input.acceleration.x > 0.8f || Input.GetKey(KeyCode.A)) {
				targetPosition = transform.position;
				targetPosition.x += dragSpeed * Time.deltaTime;
				transform.position = targetPosition;
			}
		}
	}

    public void OnPointerClick(PointerEventData eventData) {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(cameraPart)) {
            cameraPartPlaced.SetActive(true);
            cell.Clean();
            partPlaced = true;
        }
    }
}
