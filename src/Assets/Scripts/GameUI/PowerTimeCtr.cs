/*
 * Holds a static Instance, set in Awake, and references to an energy pool slider and the cooldown
 * sprites of six powers.
 */
using UnityEngine;

public class PowerTimeCtr : MonoBehaviour
{
	public static PowerTimeCtr Instance;

	public UISlider EnergyPoolSlider;

	public UISprite CDBigBang;

	public UISprite CDAddH;

	public UISprite CDRainBow;

	public UISprite CDMtBody;

	public UISprite CDFastRoll;

	public UISprite CDMagnet;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void StartPowerTimeCalc(PowerType type)
	{
		switch (type)
		{
		}
	}
}
