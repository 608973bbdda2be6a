/*
 * Pins l to the left edge and r to the right edge of the screen width, each inset by sep and
 * keeping its y and z; it also runs in the editor.
 */
using UnityEngine;

/// <summary>
/// Left right.
/// 适配全机型左下角到右下角
/// </summary>
[ExecuteInEditMode]
public class LeftRight : MonoBehaviour {
	public Transform l;
	public Transform r;
	public int sep=20;
	
	void Awake() {
		SetPos();	
	}
	
	void SetPos(){
		if(l!=null){
			l.localPosition=new Vector3(-Util.Width/2+sep,l.localPosition.y,l.localPosition.z);
		}
		if(r!=null){
			r.localPosition=new Vector3(Util.Width/2-sep,r.localPosition.y,r.localPosition.z);
		}
	}
}
