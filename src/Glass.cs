/*
 * Renders a zoom camera into a RenderTexture shown by a RawImage. Each frame it moves this object
 * through an Inertia3D toward a target kept within the object's own RectTransform in world space.
 * Awake must run before Update, because it creates the texture and stores the viewport reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class Glass : MonoBehaviour
{
	[SerializeField]
	private int width, height, depth = 24;

	[SerializeField]
	private float zoom = 2;
	[SerializeField]private Camera zoomCamera;
	[SerializeField]private RawImage rawImage;

	private RenderTexture renderTexture;
	private RectTransform viewport;

	[SerializeField]
	protected Inertia3D inertia = null;

	private void Awake()
	{
		renderTexture = new RenderTexture(width > 0 ? width : Screen.width, height > 0 ? height : Screen.height, depth);
		zoomCamera.targetTexture = renderTexture;
		zoomCamera.orthographicSize = 1 / zoom;
		zoomCamera.enabled = true;
		rawImage.texture = renderTexture;
		viewport = GetComponent<RectTransform>();
	}

	private void OnDestroy()
	{
		Destroy(renderTexture);
	}

	private void Update ()
	{
		inertia.Update ();

		// compute moving bounds
		Vector3[] corners = new Vector3[4];
		viewport.GetWorldCorners(corners);
		Range rX = new Range(0, 0);
		rX.Min = corners[0].x;
		rX.Max = corners[3].x;
		Range rY = new Range(0, 0);
		rY.Min = corners[0].y;
		rY.Max = corners[2].y;

		// move and stop on bounds
		Vector3 target = Vector3.zero;
		target.x = rX.Limit (target.x);
		target.y = rY.Limit (target.y);
		transform.position = inertia;
		inertia.Target = target;
	}
}
