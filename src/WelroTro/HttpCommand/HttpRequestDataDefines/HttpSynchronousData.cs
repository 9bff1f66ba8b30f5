/*
 * Two message shapes that pair a command ID with either string data or an ArrayList.
 */
using UnityEngine;  
using System.Collections;  

using WelroTro.Data.PlayerData;

public class HttpSynchronousData
{
    public int CommandID;
    public string data;

}

public class HttpSynchronousArrayData
{
    public int CommandID;
    public ArrayList data;

}
