/*
 * Sets the light's intensity each effect tick, either as a sine pulse or as random flicker.
 */
using UnityEngine;

public class CtrlPulsingLight : CtrlBase
{
	public Light _light;

    public float pulseMin = 0.5f;
    public float pulseMax = 1.0f;
    public float pulseSpeed = 4;

    public bool flicker = false;

	public void Start()
	{
		Manager.effectControllers.Add(this);
	}


	public override void ticked()
	{
	    if (!flicker)
	    {
	        // Example with defaults 0.5 and 1.0: 0.5 + sin·0.5 spans 0 to 1.0, with a period of
	        // about 1.57 s at speed 4.
	        _light.intensity = (pulseMin + Mathf.Sin(Time.time*pulseSpeed)*(pulseMax - pulseMin));
	    }
	    else
	    {
            if (Random.Range(0, 1f) < Time.deltaTime*pulseSpeed)
            {
                _light.intensity = Random.Range(pulseMin, pulseMax);
            }
	    }
	}
}
