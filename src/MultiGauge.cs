/*
 * Shows a value as a row of Gauge segments spaced 9 units apart, one per unit of the maximum,
 * rounded up. Each frame the displayed value eases toward the delegate's value, and segment i
 * receives drawValue - i.
 */
using UnityEngine;

using Pelvato;
using FantasyWarrior;

public class MultiGauge : Obj
{
	private Gauge[] gauge;
	private float drawValue;
	public DelegateGetValue getValue;
	public delegate float DelegateGetValue();
	
	public MultiGauge()
	{
		
	}
	
	public static MultiGauge Make(string gaugeName, float maxValue, DelegateGetValue dele)
	{
		MultiGauge obj = new GameObject(gaugeName).AddComponent<MultiGauge>();
		
		obj.SetGaugeBar(gaugeName, maxValue);
		
		// Without a delegate the value stays at maxValue, so the gauge shows full.
		if(dele != null)
			obj.getValue = dele;
		else
			obj.getValue = delegate {
				return maxValue;
			};
		
		return obj;
	}
	
	public void SetGaugeBar(string gaugeName, float maxValue)
	{
		if(gauge != null)
			for(int i = 0; i < gauge.Length; i++)
				Destroy(gauge[i].gameObject);
		
		gauge = new Gauge[Mathf.CeilToInt(maxValue)];
		
		for(int i = 0; i < gauge.Length; i++)
		{
			gauge[i] = Load<Gauge>(gaugeName);
			gauge[i].x = x + 9 * i;
			gauge[i].y = y;
			AddChild(gauge[i]);
		}
		
		drawValue = maxValue;
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if(drawValue != getValue())
		{
			// Halves the gap each frame and snaps once it is under 0.1: going from 3 to 1 shows 2,
			// 1.5, 1.25, 1.125, 1.0625, then 1.
			if(Mathf.Abs(drawValue - getValue()) < 0.1f)
				drawValue = getValue();
			else
				drawValue = Mathf.Lerp(drawValue, getValue(), 0.5f); 
			for(int i = 0; i < gauge.Length; i++)
				gauge[i].SetValue(drawValue - i);
		}
	}
}
