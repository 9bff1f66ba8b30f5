/*
 * Holds only the most recent trigger area: AddEnterTrigerArea replaces triggerEnterList with a
 * fresh list containing just the given vector list and records its type.
 */
using UnityEngine;
using System.Collections;


//Class is used for storing the triggerArea vector information

public class SmartLineTriggerData
{
    public int triggerType;
    public ArrayList triggerEnterList = new ArrayList();

    public SmartLineTriggerData()
    {

    }

    public void ClearEnterList()
    {
        triggerEnterList = new ArrayList();
    }

    public void AddEnterTrigerArea(ArrayList _triggerVectorList,int _type)
    {
        ClearEnterList();
        triggerEnterList.Add(_triggerVectorList);
        triggerType = _type;
    }
}
