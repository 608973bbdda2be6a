/*
 * Shows one store Item as an icon with lock, owned and new markers, and turns clicks into an info
 * box or a purchase. Setting item redraws at once. The click handler reads the icon sprite and
 * lock flag that Redraw last set, so an item must be assigned before clicks act on it.
 */
using UnityEngine;

public class ItemCtr : MonoBehaviour {
	Item _item;
	public Item item{
		get{return _item;}
		set{_item=value;Redraw();}
	}
	public UISprite icon;
	public GameObject lockFlag;
	public GameObject buyFlag;
	public GameObject arraw;
	public GameObject newFlag;
	public bool onlyShow;
	
	void Awake() {
		GetComponent<Button>().eClick+=(GameObject target) => {
			if(onlyShow){
				MessageBox.Show(item.spriteName,item.itemName,item.desc,string.Empty);
				return;
			}
			// Redraw sets this sprite for items that are not Visial, so those items ignore clicks.
			if(icon.spriteName.Equals("40075")){
				return;
			}
			if(NewBie.step==NewBie.CLICK_ITEM&&item.itemName.Equals("豪宅")){
				NewBie.step=NewBie.END;
			}
			if(item.count>0){
				MessageBox.Show(item.spriteName,item.itemName,item.desc,string.Empty);
			}else if(lockFlag.activeInHierarchy){
				MessageBox.Show(item.spriteName,item.itemName,item.desc,item.lockDesc);
			}else{
				BuyDialog.Show(item.spriteName,item.itemName,(long)item.cost,0,item.desc,OnBuy);
				item.isNew=false;
				Redraw();
			}
		};
	}
	
	public void Redraw(){
		name=item.itemName;
		if(item.Visial){
			icon.spriteName=item.spriteName;
		}else{
			icon.spriteName="40075";
		}
		icon.MakePixelPerfect();
		if(onlyShow)return;
		if(icon.spriteName=="40075"){
			lockFlag.SetActive(false);
		}else{
			lockFlag.SetActive(item.IsLock);
		}
		// Owning at least one copy also clears isNew, so the new marker stays off.
		buyFlag.SetActive(item.count>0);
		if(item.count>0){
			item.isNew=false;
		}
		newFlag.SetActive(item.isNew&&!item.IsLock&&item.Visial);
	}
	
	void OnBuy(){
		BuyDialog.Hide();
		Factory.HistoryCost+=(long)item.cost;
		item.count++;
		StoreUI.Redraw();
		Operate.UpdateStoreFlag();
	}
}
