/*
 * Shows one command row as the command ID and request-times value at the given index of the owning
 * list's serverData.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCommandText : ScrollCell 
{
    [HideInInspector]
    public TestServerCommandList list;

    public Text textLabel;

    public override void IndexChange(int indexCell_)
    {
        textLabel.text = "" + list.serverData.commandIDs[indexCell_] + "\t\t:\t\t" + list.serverData.commandRequestTimes[indexCell_];
    }
}
