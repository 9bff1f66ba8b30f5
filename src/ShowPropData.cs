/*
 * Parses the integer before the first ':' of a config value into appear.
 */
using UnityEngine;
using LitJson;
using WelroTro;
public class ShowPropData  {
	public  int appear;
	
	public void  pupData(string  data){
		string  sss = WelrotroConfig.instance ().getConfigValue (data);
		string[]str=sss.Split(':');	
		appear=int.Parse(str[0]);
	}
}
