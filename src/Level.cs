/*
 * Holds one production level: its owned amount is persisted under level_{index}_amount and loaded
 * in Awake, and the level then registers itself in Factory.levels by index.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public int amount;
	public int index=1;
	public double cost;
	public string itemName=string.Empty;
	public float speed=0.1f;
	public string itemSprite=string.Empty;
	public string background;
	public string desc=string.Empty;
	
	
	public double Speed{
		get{
			// A level with no multiplier in Factory.levelAdds yields a speed of zero.
			if(!Factory.levelAdds.ContainsKey(index)){
				Debug.LogWarning("不存在level:"+index);
				return 0;
			}
			return  amount*speed*Factory.levelAdds[index]*Factory.GlobalAdd;
		}
	}
	
	public long Cost{
		get{
			// The price grows 15% per owned unit: cost 100 with amount 2 gives 1.3225*100,
			// truncated to 132.
			return (long)(Mathf.Pow(1.15f,amount)*(long)cost);
		}
	}
	
	void Awake() {
		Restore();
		Factory.levels[index]=this;
	}
	
	public void Save(){
		PlayerPrefs.SetInt(Key+"_amount",amount);
	}
	
	public void Restore(){
		amount=PlayerPrefs.GetInt(Key+"_amount",0);
	}
	
	string Key{
		get{
			return string.Format("level_{0}",index);
		}
	}
	
}
