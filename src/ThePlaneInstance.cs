/*
 * Builds the paged prop panels. Awake clears the shared lists, and Check sets the page count from
 * the number of props at six per page. Instance then creates one Plane per page, 552 units apart,
 * and passes each its page index through CreateProps.Accept. Instancefanye separately builds one
 * page marker per page, with only the first marker's Image active, and lays the markers out in a
 * row.
 */
using UnityEngine;
using System.Collections;
using static Debuger;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using LitJson;
public class ThePlaneInstance : MonoBehaviour {
	
	public GameObject Plane;
	
	public GameObject FatherObj;
	
	public static int Number;
	
	public static ArrayList a = new ArrayList ();
	
	public static ArrayList planeArrlist=new ArrayList();
	
	public GameObject fanyePrefab;
	
	public static ArrayList fanlist=new ArrayList();
	
	public static ArrayList fanyelist=new ArrayList();

	public static int[]dis=new int[]{0,42,42,42,42,42,20,20,20,20};

	public PropSlidingBrowe browe;
	public float Newy;
	// Use this for initialization
	void Start () {
		
	}
	
	void  Awake(){
		// These lists are static and outlive this object, so they are emptied before new panels
		// are added.
		CreateProps.poplist.Clear ();
		planeArrlist.Clear ();
		Check ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Check(){
		// Exactly six props give one page with sliding off. Otherwise pages = ceil(count / 6) with
		// sliding on, even when that is one page; for example, 13 props give 3 pages.
		if(PropDataList.GetInstance().Proplist.Count==6){
			Number = 1;
			PropSlidingBrowe ss = FatherObj.GetComponent<PropSlidingBrowe>();
			ss.enabled=false;
			Instance();
		}else{
			Number=Mathf.CeilToInt(PropDataList.GetInstance().Proplist.Count/6f);
			PropSlidingBrowe ss = FatherObj.GetComponent<PropSlidingBrowe>();
			ss.enabled=true;
			Instance();
		}
	}

	public void Instance(){
		for(int i=0;i<Number;i++){
			GameObject a=Instantiate (Plane, transform.position, Quaternion.identity) as GameObject;
			a.transform.SetParent (FatherObj.transform);
			a.transform.localScale = new Vector3 (1, 1, 1);
			CreateProps createProps = a.GetComponent<CreateProps>();
			getPositon(a,i);
			planeArrlist.Add(a);
			createProps.Accept(i);
		}
	}
	
	public void Instancefanye(){
		fanyelist.Clear();
		fanlist.Clear();
		for(int i=0;i<Number;i++){
			GameObject a=Instantiate (fanyePrefab, transform.position, Quaternion.identity) as GameObject;
			a.transform.SetParent (FatherObj.transform.parent);
			a.transform.localScale = new Vector3 (1, 1, 1);
			a.name=i+"";
			GameObject asd=a.transform.FindChild("Image").gameObject;
			if(i==0){
				asd.SetActive(true);
			}else{
				asd.SetActive(false);
			}
			fanyelist.Add(a);	
		}
		pailie();
		getfanyePosition();
	}
	
	public void pailie(){
		int aa=fanyelist.Count;
		// Reverses fanyelist into fanlist, so fanlist[0] is the last marker.
		for(int i=aa;i>0;i--){
			GameObject jj=fanyelist[i-1]as GameObject;
			fanlist.Add(jj);
		}
	}
	
	public void getfanyePosition(){
		float distance;
		// Spacing comes from dis, indexed by marker count and capped at its last entry beyond ten
		// markers.
		if (fanlist.Count>dis.Length) {
			distance=dis[dis.Length-1];
		}else{
			distance=dis[fanlist.Count-1];
		}
		// side uses integer division. With 4 markers, side is 1 and spacing is dis[3] = 42, so x =
		// 42, 0, -42, -84; with 3 markers, x = 42, 0, -42, which puts the first page's marker on
		// the left.
		float side=(fanlist.Count-1)/2;
		for(int i=0;i<fanyelist.Count;i++){
			GameObject pp=fanlist[i]as GameObject;
			Newy=(side-i)*distance;
			pp.transform.localPosition=new Vector3(Newy,-317,0);
		}
	}
	
	public void getPositon(GameObject PlaneObj,int i){
		PlaneObj.transform.localPosition = new Vector3 (552*i, -20, 0);
	}
}
