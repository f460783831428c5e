// Stands in for the CN Controls touch joystick plug-in: the touch screen's finger down, drag and lift are calls.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
	public event Action<Vector3, CNAbstractController> ControllerMovedEvent;
	public event Action<CNAbstractController> FingerTouchedEvent;
	public event Action<CNAbstractController> FingerLiftedEvent;
	protected Vector3 axes;

	public float GetAxis(string axisName) { return axisName == "Horizontal" ? axes.x : axes.y; }

	protected void Moved() { ControllerMovedEvent?.Invoke(axes, this); }
	protected void Touched() { FingerTouchedEvent?.Invoke(this); }
	protected void Lifted() { FingerLiftedEvent?.Invoke(this); }
}

public class CNJoystick : CNAbstractController
{
	public void FingerDown()
	{
		axes = Vector3.zero;
		Touched();
	}

	// The finger's offset from the joystick's centre, in joystick radii; past the rim it counts as on it.
	public void Drag(float x, float y)
	{
		axes = new Vector3(x, y, 0);
		if (axes.magnitude > 1) axes = axes.normalized;
		Moved();
	}

	public void FingerUp()
	{
		axes = Vector3.zero;
		Lifted();
	}
}
