/*
 * Draws one production level's row: a mask while nothing is owned, otherwise the counts, the rate,
 * the item sprites and wandering people, and it runs the level's purchase dialog. A purchase adds
 * the current price to the history total, increments the amount, recomputes speed and redraws,
 * then reopens the dialog at the new price. Level 10 lays out single item sprites in shrinking
 * rows, while the other levels stretch tiled line sprites. Both draw less when GameUI.HighFrame is
 * false.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour {
	public Level level;
	public GameObject mask;
	public UILabel totalLabel;
	public UILabel speedLabel;
	public Button addBtn;
	public UISprite background;
	public GameObject itemPrefab;
	public Transform itemRoot;
	public GameObject personPrefab;
	public Transform personRoot;
	public GameObject bar;
	public UISprite[] lines;
	public UIAtlas atlas;
	public GameObject arraw;
	public Rect rect;
	public int minY=-135;
	public int maxY=-30;
	
	
	void Awake() {
		addBtn.eClick+=(GameObject target) => {
			if(NewBie.step==NewBie.CLICK_ADD&&level.index==1){
				NewBie.step=NewBie.EMPTY1;
			}
			if(level.amount==0){
				// While nothing is owned, the dialog shows the _D variant sprite and placeholder
				// text instead of the real name and description.
				BuyDialog.Show(level.itemSprite+"_D","?????",level.Cost,0,"??????????????????????",OnBuy);
			}else{
				BuyDialog.Show(level.itemSprite,level.itemName,level.Cost,level.amount,level.desc,OnBuy);
			}
		};
		mask.GetComponent<UISprite>().width=Util.Width+2;
	}
	
	void Start() {
		addBtn.GetComponent<UIDragScrollView>().scrollView=NGUITools.FindInParents<UIScrollView>(gameObject);
	}
	
	void OnBuy(){
		// The price is read before amount++, so the history gets the price just paid, not the next
		// one.
		Factory.HistoryCost+=level.Cost;
		level.amount++;
		Factory.UpdateSpeed();
		Operate.UpdateStoreFlag();
		Redraw();
		if(level.amount>1){
			BuyDialog.Show(level.itemSprite,level.itemName,level.Cost,level.amount,level.desc,OnBuy);
		}else{
			BuyDialog.Hide();
		}
	}
	
	public void Redraw(){
		if(level==null)return;
		if(level.amount==0){
			mask.SetActive(true);
			bar.SetActive(false);
			totalLabel.text=string.Empty;
			speedLabel.text=string.Empty;
			background.enabled=false;
			return;
		}
		GetComponent<UISprite>().spriteName=level.background;
		background.enabled=true;
		mask.SetActive(false);
		bar.SetActive(true);
		totalLabel.text=string.Format("{0}X{1}",level.itemName,Util.StrNumber(level.amount));
		speedLabel.text=string.Format("{0} /秒",Util.StrNumber(level.Speed));
		
		if(level.index==10){
			DrawItems2();
		}else{
			DrawItems();	
		}
		
		
		int max=MaxPerson;
		int d=max-personRoot.childCount;
		// This only adds people until MaxPerson is reached; existing children are kept.
		for(int i=d;i>0;i--){
			GameObject go=GameUI.instance.personPrefab.InstantiateLayer(personRoot);
			go.GetComponent<Man>().isLevel=true;
			go.GetComponent<Man>().Init(new Vector3(UnityEngine.Random.Range(-Util.Width/2,Util.Width/2),UnityEngine.Random.Range(minY,maxY),0),
				new Rect(-Util.Width/2,rect.y,Util.Width/2,rect.height),Man.STATUS.正常出来);
			go.name=level.index.ToString();
			go.SetActive(true);
		}
		
	}
	
	void DrawItems(){
		int w=atlas.GetSprite(level.itemSprite).width;
		int h=atlas.GetSprite(level.itemSprite).height;
		
		foreach(UISprite s in lines){
			s.transform.localPosition=new Vector3(-Util.Width/2,s.transform.localPosition.y,s.transform.localPosition.z);
			s.spriteName=level.itemSprite;
		}
		List<int> items=new List<int>();
		foreach(UISprite s in lines){
			// Counts how many item widths fit across the screen on this line, rounded: width 640,
			// scale 1 and w 64 give 10.
			int amount=(int)(Util.Width/s.transform.localScale.x/w+0.5f);
			items.Add(amount);
		}
		
		int co=level.amount;
		for(int i=0;i<lines.Length;i++){
			UISprite s=lines[i];
			// Lines fill in order until the amount is spent: with 10 per line, amount 23 gives
			// widths of 10, 10 and 3 items. With HighFrame off, only the first line shows.
			if(co<=0||GameUI.HighFrame==false&&i>0){
				s.gameObject.SetActive(false);
			}else{
				s.gameObject.SetActive(true);
				if(co>items[i]){
					s.width=items[i]*w;
					co-=items[i];
				}else{
					s.width=co*w;
					co=0;
					continue;
				}
			}
		}
	}
	
	void DrawItems2(){
		// The tiled lines are destroyed on the first call, and the null check lets later calls
		// skip them.
		foreach(UISprite s in lines){
			if(s!=null){
				DestroyImmediate(s.gameObject);
			}
		}

		int startX=-Util.Width/2;
		int column=0;int row=0;
		int startY = 0;
		int maxItems = MaxItems;
		
		for(int i=0;i<level.amount;i++){
			if(i>=maxItems)break;
			
			GameObject prefab=null;
			string sprite=null;
			if(itemRoot.childCount<=i){
				prefab=itemPrefab.InstantiateLayer(itemRoot);
				// New children pick one of five sprites, 21000 to 21020 in steps of 5; existing
				// children keep theirs, so a redraw does not reshuffle them.
				int r=21000+5*UnityEngine.Random.Range(0,5);
				sprite=r.ToString();
			}else{
				prefab=itemRoot.GetChild(i).gameObject;
				sprite=prefab.GetComponent<UISprite>().spriteName;
			}
			UISprite s=prefab.GetComponent<UISprite>();
			s.spriteName=sprite;
			s.MakePixelPerfect();
			
			// Each row shrinks by 0.9 and its spacing drops by 10 (clamped to at least -width/2),
			// and the row step h runs 18, 11, then 5. For example, width 100, sep 50 and screen
			// width 640 give 690/150+1 = 5 items per row.
			int width=(int)(s.width*Mathf.Pow(0.9f,row));
			int height=(int)(s.height*Mathf.Pow(0.9f,row));
			int sep=50-row*10;
			if(FrameControl.IsLow)sep+=10;
			int h=Mathf.Max(5,25-(row+1)*7);
			sep=Mathf.Max(sep, -width/2);
			int max=(Util.Width+sep)/(width+sep)+1;
			int x=startX+column*(width+sep);
			prefab.transform.localPosition=new Vector3(x,minY+startY,0);
			// Depth falls as rows move up, so later rows draw behind earlier ones.
			s.depth=-(minY+startY)+80;
			s.width=width;
			s.height=height;
			prefab.name=string.Format("{0}_{1}",row,column);
			column++;
			if(column>=max){
				row++;
				column=0;
				startY+=h;
			}
		}
	}

	/// <summary>
	/// An amount of 1–3 gives 1 person, up to 6 gives 2, up to 12 gives 3, up to 19 gives 4, up to
	/// 99 gives 5, and more gives 6. With HighFrame off it is always 1.
	/// </summary>
	int MaxPerson{
		get{
			int max=0;
			if(GameUI.HighFrame==false){
				max=1;
			}else if(level.amount>0&&level.amount<=3){
				max=1;
			}else if(level.amount<=6){
				max=2;
			}else if(level.amount<=12){
				max=3;
			}else if(level.amount<=19){
				max=4;
			}else if(level.amount<=99){
				max=5;
			}else{
				max=6;
			}
			return max;
		}
	}
	
	int MaxItems{
		get{
			int max=50;
			if(GameUI.HighFrame==false){
				max=20;
			}
			return max;
		}
	}
}
