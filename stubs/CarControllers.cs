// Stand-in for the car controllers (a plain stand-in): VehicleControl and DriveScript hold what the pedals, wheel and vehicle switches set; no car physics runs here.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public class CarSetting { public float wantedRpm, maxSteerAngle; }
	public float hudSpeed;
	public bool active, useKeyBoard;
	public CarSetting carSetting = new CarSetting();
}

public class DriveScript : MonoBehaviour
{
	public bool raceOn, useKeyboard;
	public float engineStart, accelerator, acceleratorDirection, busSpeed, steer;
	public float divider = 1;
	public bool brakeOn { get; private set; }
	public void applyBreak() => brakeOn = true;
	public void releaseBreak() => brakeOn = false;
}
