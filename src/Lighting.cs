/*
 * A button that calls Toy.OnClick, with a static Redraw that shows Toy.count as X<count> on the
 * awake instance; the label also refreshes when enabled.
 */
using UnityEngine;

public class Lighting : MonoBehaviour {
	void Awake() {
		instance=this;
		GetComponent<Button>().eClick+=(GameObject target) => {
			Toy.OnClick();
		};
	}
	
	public UILabel amountLabel;
	static Lighting instance;

	void OnEnable(){
		Redraw();
	}
	
	public static void Redraw(){
		if(instance==null)return;
		instance.amountLabel.text="X"+Toy.count;
	}
}
