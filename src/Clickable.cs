/// <summary>
/// Contract for pressable objects: press and release hooks, click, allowed touch drift, camera
/// locking.
/// </summary>
public interface Clickable
{
	void ButtonUp();
	void ButtonDown();
	void Clicked();
	float MaxTouchMovedDistance();
	bool LocksCameraMovement();
}
