/*
 * Shakes the camera by randomly offsetting its view-matrix translation on the chosen axes whenever
 * shakeAmount changes; assigning the same value again restores the unshaken matrix.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public bool shakeX=true;
	public bool shakeY=true;
	public bool shakeZ;
	
	private float _shakeAmount;
	public float shakeAmount{
		get	
		{
			return _shakeAmount;
		}
		set
		{
			//We're not changing shakeAmount, don't bother recalculating.
			if (_shakeAmount == value)
			{
				//Reset the worldToCameraMatrix.
				camera.ResetWorldToCameraMatrix();
				return; 
			}
			_shakeAmount = value;
			// Spans -amount to +amount: amount 0.5 and roll 0.8 give 0.3.
			float shakenValue = Random.value * _shakeAmount * 2 - _shakeAmount;
			camera.ResetWorldToCameraMatrix();
			Matrix4x4 mat = camera.worldToCameraMatrix;
			if(shakeX) mat.m03 += shakenValue;
			if(shakeY) mat.m13 += shakenValue;
			if(shakeZ) mat.m23 += shakenValue;
			camera.worldToCameraMatrix = mat;
		}
	}
}
