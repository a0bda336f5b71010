using UnityEngine;

/// <summary>
/// Camera layers distance.
/// </summary>
[RequireComponent (typeof (Camera))]
public class CameraLayersDistance : MonoBehaviour {
	
	/// <summary>
	/// The layer cull distances.
	/// Attention: this array must have length of 32;
	/// </summary>
	public float[] layerCullDistances;
	
	void Awake () {
	  	UpdateLayers ();
	}
	
	/// <summary>
	/// The array is handed to the camera as it is; Unity reads 32 entries, and 0 means the far clip
	/// plane. Null leaves the current distances.
	/// </summary>
	public void  UpdateLayers() {
		if(layerCullDistances !=null)
		  camera.layerCullDistances = layerCullDistances;
	}

	/// <summary>
	/// The result takes every one of its 32 bits from mask, starting from the camera's culling
	/// mask.
	/// </summary>
	LayerMask CampareLayers (LayerMask mask){
		LayerMask resultMask = camera.cullingMask;
		for(int i=0; i< 32; i++){
			if(mask == (mask | (1 << i))) {
				if(resultMask != (resultMask | (1 << i))){
					resultMask = resultMask + (int)Mathf.Pow ( 2 , i); //Adding by hand the layer witch is deprecated
				}
			} else
			if(resultMask == (resultMask | (1 << i))) {
				resultMask = resultMask - (int)Mathf.Pow( 2, i); //It's exessive
			}
		}
		return resultMask;
	}
	
	public bool HasLayer(int layerID) {
		return 	( (camera.cullingMask == (camera.cullingMask | (1 << layerID))) ? true : false);
	}
	
	public bool HasLayer(string layerName) {
		// An unknown name gives -1; since C# masks the shift count, this then tests bit 31.
		int layerID = LayerMask.NameToLayer(layerName);
		return 	( (camera.cullingMask == (camera.cullingMask | (1 << layerID))) ? true : false);
	}
}
