using UnityEngine;
using UnityEngine.UI;

public class MobHealthWidget : MonoBehaviour {
	// object for the canvas to follow
	public Transform followTransform;
	public Canvas canvas;
	public RectTransform canvasRect;
	public Camera camera;
	public float yOffset;

	public Image healthBar;
	public Text nameBar;

	// Update is called once per frame
	void Update () {
		if ((followTransform != null) && (canvas != null) && (camera != null) && (canvasRect != null)) {
			// The result is measured from the canvas centre, so it is applied as localPosition.
			this.transform.localPosition = GetPosition (canvas, canvasRect, camera, followTransform.position);
		}
	}

	public void UpdateHealthBar(float amount) {
		// Image clamps fillAmount to 0..1, so pass a fraction, not hit points.
		healthBar.fillAmount = amount;
	}

	public void SetName(string n) {
		nameBar.text = n;
	}

	// Find screen position for target
	Vector2 GetPosition(Canvas canvas, RectTransform canvasRect, Camera camera, Vector3 position)
	{
		// Position of object in world space -> screen pos -> viewport pos
		// Added in world units before projecting, so the gap above the target scales with
		// distance.
		position.y += yOffset;
		var vec = camera.WorldToViewportPoint(position);

		// Calculate position considering our percentage, using our canvas size
		// So if we are at 0.5 we are at half of our canvas width
		Vector2 result = new Vector2(
			vec.x * canvasRect.sizeDelta.x - (canvasRect.sizeDelta.x * 0.5f),
			vec.y * canvasRect.sizeDelta.y - (canvasRect.sizeDelta.y * 0.5f));

		return result;
	}


}
