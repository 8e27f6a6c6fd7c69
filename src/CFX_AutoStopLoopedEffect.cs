using UnityEngine;

/// <summary>
/// Effect is stopped after X seconds.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration=2.5f;
	float d=0;

	void OnEnable()
	{
		// The countdown restarts each time the object is enabled, so reused effects stop again.
		d=effectDuration;
	}
	
	void Update()
	{
		if( d>0 )
		{
			d-= Time.deltaTime;	
			if(d<=0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				
				// If CFX_Demo_Translate is added to the effect, it is also disabled.
				CFX_Demo_Translate trans=gameObject.GetComponent<CFX_Demo_Translate>();
				if(trans!=null)
				{
					trans.enabled=false;
				}
			}
		}
	}
}
