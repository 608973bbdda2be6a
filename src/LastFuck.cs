/*
 * Keeps a history of at most four records, each with a time stamp, a kill total, a 1-based type
 * index and an auto flag. The records sit in a static list that outlives the panel and are
 * persisted to PlayerPrefs under fuck_{slot}_* keys. New appends a record, AddKill and AutoFuck
 * change the newest one, and each refreshes the panel once it has woken. The panel lists the
 * newest first, and its buttons open a description for the matching record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LastFuck : MonoBehaviour {
	public GameObject[] items;
	public Button[] buttons;
	static LastFuck instance;
	
	string[] names=new string[]{"智叟A型","智叟B型","智叟C型","智叟D型","智叟E型","智叟F型"};
	string[] desc=new string[]{"街霸玩多了！(最多驱赶当前儿孙的12%)","五美分最终形态！(最多驱赶当前儿孙的18%)","倭文：かげぶんしんのじゅつ！(最多驱赶当前儿孙的25%)","战斗力65536！(最多驱赶当前儿孙的30%)","肛蛋。(最多驱赶当前儿孙的35%)","人类补完计划始动！(最多驱赶当前儿孙的40%)"};
	
	class Info{
		public string dt;
		public long kill;
		public int index;
		public bool auto;
	}
	static List<Info> infos=new List<Info>();
	public static void Restore(){
		infos.Clear();
		// Reads slots 0 to 3 and stops at the first slot without a time stamp, so only an unbroken
		// run from slot 0 is loaded.
		for(int i=0;i<=3;i++){
			Info info=new Info();
			string dt=PlayerPrefs.GetString(string.Format("fuck_{0}_dt",i),string.Empty);
			if(string.IsNullOrEmpty(dt)){
				return;
			}
			info.dt=dt;
			info.kill=Convert.ToInt64(PlayerPrefs.GetString(string.Format("fuck_{0}_kill",i),"0"));
			info.index=PlayerPrefs.GetInt(string.Format("fuck_{0}_index",i),0);
			info.auto=PlayerPrefs.GetInt(string.Format("fuck_{0}_auto",i),0)==1;
			infos.Add(info);
		}
	}
	
	public static void Save(){
		// Writes only the slots that hold a record; slot i is the i-th oldest, which is the order
		// Restore reads back.
		for(int i=3;i>=0;i--){
			if(infos.Count<=i)continue;
			PlayerPrefs.SetString(string.Format("fuck_{0}_dt",i),infos[i].dt);
			PlayerPrefs.SetString(string.Format("fuck_{0}_kill",i),infos[i].kill.ToString());
			PlayerPrefs.SetInt(string.Format("fuck_{0}_index",i),infos[i].index);
			PlayerPrefs.SetInt(string.Format("fuck_{0}_auto",i),infos[i].auto?1:0);
		}
	}
	
	public static void New(int index){
		Info info=new Info();
		info.auto=false;
		info.dt=string.Format("{0:MM/dd HH:mm}",System.DateTime.Now);
		info.kill=0;
		info.index=index;
		infos.Add(info);
		// Drops the oldest record so the list never holds more than four.
		if(infos.Count>4){
			infos.RemoveAt(0);
		}
		if(instance!=null){
			instance.Redraw();
		}
	}
	
	public static void AddKill(long l){
		// Needs at least one record and acts on the newest, which New appended last.
		infos[infos.Count-1].kill+=l;
		if(instance!=null){
			instance.Redraw();
		}
	}
	
	public static void AutoFuck(){
		infos[infos.Count-1].auto=true;
		if(instance!=null){
			instance.Redraw();
		}
	}
	
	void Awake() {
		instance=this;
		for(int i=0;i<buttons.Length;i++){
			RegisterClick(buttons[i],i);
		}
	}
	
	void RegisterClick(Button btn,int index){
		btn.eClick+=(GameObject target) => {
			// Button i maps to the i-th newest record, the same order Redraw uses; index is
			// 1-based, so index 1 reads names[0].
			Info info=infos[infos.Count-1-index];
			MessageBox.Show(string.Format("300{0}0_1",info.index),names[info.index-1],desc[info.index-1],string.Empty);
		};
	}
	
	void OnEnable(){
		Redraw();
	}
	
	void Redraw(){
		for(int i=0;i<4;i++){
			if(infos.Count<=i){
				items[i].SetActive(false);
			}else{
				Info info=infos[infos.Count-1-i];
				GameObject go=items[i];
				go.SetActive(true);
				go.transform.FindChild("auto").gameObject.SetActive(info.auto);
				go.transform.FindChild("icon").GetComponent<UISprite>().spriteName=string.Format("300{0}0_1",info.index);
				go.transform.FindChild("time").GetComponent<UILabel>().text=string.Format("{0}\n",info.dt);
				go.transform.FindChild("Label").GetComponent<UILabel>().text=string.Format("{0}",Convert2String(info.kill));
			}
		}
	}
	
	/// <summary>
	/// Shortens a count by truncating division and adding a unit suffix: 12,345,678 gives 1千万, and
	/// 250,000,000 gives 2亿. Counts of 10^8 or more recurse on the quotient.
	/// </summary>
	string Convert2String(long c){
		if(c>=100000000){
			return Convert2String(c/100000000)+"亿";
		}else if(c>=10000000){
			return string.Format("{0}千万",c/10000000);
		}else if(c>=1000000){
			return string.Format("{0}百万",(c/1000000));
		}else if(c>=10000){
			return string.Format("{0}万",(c/10000));
		}else{
			return c.ToString();
		}
	}
	
	
}
