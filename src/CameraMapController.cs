using System.Collections;
using UnityEngine;

/// <summary>
/// The map camera. It keeps its view inside ViewableArea (a width and height centred on the
/// origin) and turns touches into clicks and pans: a touch that moves less than the touched
/// Clickable's MaxTouchMovedDistance (in world units) is a click on it, a longer one pans the map
/// unless that Clickable locks camera movement.
/// </summary>
public class CameraMapController : MonoBehaviour
{
	private bool _enabled = true;
	private Vector2 _viewableArea;
	private Coroutine moveCoroutine;

	private bool touching;
	private bool panning;
	private Clickable touchedClickable;
	private Vector3 touchStartPosition;
	private Vector3 lastTouchPosition;

	/// <summary>
	/// Turning the map off ends any touch in progress.
	/// </summary>
	public bool Enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			_enabled = value;

			if (!value)
			{
				EndTouch();
			}
		}
	}

	/// <summary>
	/// Setting the area pulls the camera back inside it.
	/// </summary>
	public Vector2 ViewableArea
	{
		get
		{
			return _viewableArea;
		}
		set
		{
			_viewableArea = value;
			transform.position = ClampedPosition(transform.position);
		}
	}

	/// <summary>
	/// A duration of zero or less jumps; otherwise the camera glides there. The target is clamped
	/// first, so the view never leaves the viewable area.
	/// </summary>
	public void MoveToPosition(Vector3 position, float duration = 0f)
	{
		StopMove();
		Vector3 target = ClampedPosition(position);

		if (duration <= 0f || !gameObject.activeInHierarchy)
		{
			transform.position = target;
			return;
		}

		moveCoroutine = StartCoroutine(Move(transform.position, target, duration));
	}

	private IEnumerator Move(Vector3 start, Vector3 target, float duration)
	{
		float elapsed = 0f;

		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(start, target, Mathf.Clamp(elapsed / duration, 0f, 1f));
			yield return null;
		}

		moveCoroutine = null;
	}

	/// <summary>
	/// With a view wider or taller than the area, that axis stays on the area's centre.
	/// </summary>
	private Vector3 ClampedPosition(Vector3 position)
	{
		Camera camera = Camera.main;
		float halfHeight = camera.orthographicSize;
		float halfWidth = halfHeight * camera.aspect;

		float maxX = Mathf.Max(0f, _viewableArea.x / 2f - halfWidth);
		float maxY = Mathf.Max(0f, _viewableArea.y / 2f - halfHeight);

		return new Vector3(Mathf.Clamp(position.x, -maxX, maxX), Mathf.Clamp(position.y, -maxY, maxY), position.z);
	}

	/// <summary>
	/// Touches are ignored while a dialog is up, as the dialog covers the map.
	/// </summary>
	void Update()
	{
		if (!_enabled)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0) && !DialogController.DialogsActive)
		{
			BeginTouch(Input.mousePosition);
		}

		if (touching && Input.GetMouseButton(0))
		{
			MoveTouch(Input.mousePosition);
		}

		if (touching && Input.GetMouseButtonUp(0))
		{
			MoveTouch(Input.mousePosition);

			Clickable clickable = panning ? null : touchedClickable;
			EndTouch();

			if (clickable != null)
			{
				clickable.Clicked();
			}
		}
	}

	private void BeginTouch(Vector3 screenPosition)
	{
		touching = true;
		panning = false;
		touchStartPosition = screenPosition;
		lastTouchPosition = screenPosition;

		StopMove();
		touchedClickable = ClickableAtWorldPoint(Camera.main.ScreenToWorldPoint(screenPosition));

		if (touchedClickable != null)
		{
			touchedClickable.ButtonDown();
		}
	}

	/// <summary>
	/// A touch on no Clickable pans from its first movement. Once a touch counts as a pan it stays
	/// one, and its Clickable is released without a click.
	/// </summary>
	private void MoveTouch(Vector3 screenPosition)
	{
		if (!panning)
		{
			if (touchedClickable == null)
			{
				panning = true;
			}
			else if ((Camera.main.ScreenToWorldPoint(screenPosition) - Camera.main.ScreenToWorldPoint(touchStartPosition)).magnitude >= touchedClickable.MaxTouchMovedDistance())
			{
				panning = true;
				touchedClickable.ButtonUp();
			}
		}

		if (panning && (touchedClickable == null || !touchedClickable.LocksCameraMovement()))
		{
			Vector3 delta = Camera.main.ScreenToWorldPoint(lastTouchPosition) - Camera.main.ScreenToWorldPoint(screenPosition);
			delta.z = 0f;
			transform.position = ClampedPosition(transform.position + delta);
		}

		lastTouchPosition = screenPosition;
	}

	private void EndTouch()
	{
		if (touching && !panning && touchedClickable != null)
		{
			touchedClickable.ButtonUp();
		}

		touching = false;
		panning = false;
		touchedClickable = null;
	}

	private void StopMove()
	{
		if (moveCoroutine != null)
		{
			StopCoroutine(moveCoroutine);
			moveCoroutine = null;
		}
	}

	/// <summary>
	/// The Clickable whose enabled collider (3D, or 2D as the regions have)
	/// holds the point in x and y; with several, the one nearest the camera.
	/// </summary>
	private static Clickable ClickableAtWorldPoint(Vector3 worldPoint)
	{
		Clickable result = null;
		float resultZ = float.MaxValue;

		foreach (Collider collider in Object.FindObjectsOfType<Collider>())
		{
			if (collider.enabled)
			{
				ConsiderCollider(collider.gameObject, collider.bounds, worldPoint, ref result, ref resultZ);
			}
		}

		foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
		{
			if (collider.enabled)
			{
				ConsiderCollider(collider.gameObject, collider.bounds, worldPoint, ref result, ref resultZ);
			}
		}

		return result;
	}

	private static void ConsiderCollider(GameObject gameObject, Bounds bounds, Vector3 worldPoint, ref Clickable result, ref float resultZ)
	{
		Clickable clickable = gameObject.GetComponent<Clickable>();

		if (clickable != null && bounds.center.z < resultZ && bounds.Contains(new Vector3(worldPoint.x, worldPoint.y, bounds.center.z)))
		{
			result = clickable;
			resultZ = bounds.center.z;
		}
	}
}
