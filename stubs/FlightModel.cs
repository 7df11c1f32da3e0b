// Stand-in for the flight-model parts that AirCraftHandler and ScrollerDragScript drive (a plain stand-in): they hold the inputs; no flight physics runs here.
using UnityEngine;

public class Engine : MonoBehaviour
{
	public enum EngineState { Off, Starting, Running }
	public EngineState State { get; private set; }
	public float engineInputValue;
	public float velocityValue;
	public Vector3 Thrust;
	public float CurrentRPM;
	public void SetEngineState(EngineState state) => State = state;
}

public class ControlSurface : MonoBehaviour { public float wingInputValue; }

public class SteerableNosewheel : MonoBehaviour { public float steerInputValue; }

public class Aircraft : MonoBehaviour
{
	public float GetAltitude() => transform.position.y;
}
