/*
 * Scatters copies of a prefab over this object's footprint once, at Awake, then switches itself
 * off. Awake walks a grid of spacing-sized steps across the local X/Z half-extents taken from
 * localScale. It jitters each cell and casts a ray straight down against layer 11. Where the ray
 * hits, it places an instance at the hit point, raised by groundClearance and parented under one
 * GrassManager object shared by every placer. With drop off, each in-bounds cell places an
 * instance at the ray origin whatever the raycast found.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;


[Serializable]
public class ObjectPlacerScript : MonoBehaviour {

	public float groundClearance;
	public float spacing;
	public GameObject @object;
	public bool alignWithHitNormal;

	public Vector3 positionJitter;
	public Vector3 scaleJitter;

	public bool drop;
	
	/// <summary>
	/// Static, so the first placer to Awake creates the container and every later placer reuses it.
	/// </summary>
	[NonSerialized]
	public static GameObject GrassManager;
	
	public ObjectPlacerScript()
	{
		drop = true;
	}
	
	public virtual void  Awake()
	{
		if ((GrassManager == null))
			GrassManager = new GameObject("GrassManager");
		
		Vector3 bounds = (transform.localScale / 2f);
		
		Vector3 position = (-bounds);
		int i = 0;
		// Caps the walk at 1000 cells. With spacing 0 the position never advances, so the cap is
		// what ends the loop.
		while ((i < 1000))
		{
			++i;
			Ray ray = new Ray();
			ray.origin = transform.position;
			
			Vector3 jitter = UnityEngine.Random.insideUnitSphere;
			jitter = new Vector3((positionJitter.x * jitter.x), (positionJitter.y * jitter.y), (positionJitter.z * jitter.z));

			jitter.x += position.x;
			jitter.z += position.z;
			// A jittered point that falls outside the footprint places nothing, but the grid still
			// advances below.
			if ((((jitter.z > (-bounds.z) && jitter.z < bounds.z) && jitter.x > (-bounds.x)) && jitter.x < bounds.x))
			{
				ray.origin += transform.right * jitter.x;
				ray.origin += transform.forward * jitter.z;
				
				ray.direction = -transform.up;
				
				RaycastHit rayHit = new RaycastHit();
				// The ray can only hit colliders on layer 11.
				int lmask = (1 << 11);
				bool hit = Physics.Raycast(ray, out rayHit, float.PositiveInfinity, lmask);
				if ((drop == false))
				{
					hit = true;
					rayHit.point = ray.origin;
				}
				if (hit)
				{

					GameObject g = (GameObject)UnityEngine.Object.Instantiate(@object);
					g.transform.parent = GrassManager.transform;
					g.transform.position = (rayHit.point + (transform.up * groundClearance));
					
					jitter = UnityEngine.Random.insideUnitSphere;
					// Adds a random offset of up to ±scaleJitter per axis to the prefab's own
					// scale.
					g.transform.localScale += new Vector3((scaleJitter.x * jitter.x), (scaleJitter.y * jitter.y), (scaleJitter.z * jitter.z));
					
				}
			}
			
			position.x += spacing;
			// Row wrap example: with bounds.x 5 and spacing 2, x visits -5, -3, -1, 1, 3 and 5. At
			// 7 it resets to -5 and z steps by 2. The walk stops once z passes bounds.z.
			if ((position.x > bounds.x))
			{
				position.x = (-bounds.x);
				position.z += spacing;
			}
			if ((position.z > bounds.z))
			{
				break;
			}
		}
		
		// Deactivating here means placement runs only once per object.
		gameObject.SetActive(false);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
