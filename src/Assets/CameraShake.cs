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
				Matrix4x4 matrix = camera.worldToCameraMatrix;
				matrix.m03 = transform.position.x;
				matrix.m13 = transform.position.y;
				matrix.m23 = transform.position.z;	
				camera.worldToCameraMatrix = matrix;
				return; 
			}
			_shakeAmount = value;
			float shakenValue = Random.value * _shakeAmount * 2 - _shakeAmount;
			Matrix4x4 mat = camera.worldToCameraMatrix;
			if(shakeX) mat.m03 += (shakenValue + transform.position.x - mat.m03);
			if(shakeY) mat.m13 += (shakenValue + transform.position.y - mat.m13);
			if(shakeZ) mat.m23 += (shakenValue + transform.position.z - mat.m23);
			camera.worldToCameraMatrix = mat;
		}
	}
}
