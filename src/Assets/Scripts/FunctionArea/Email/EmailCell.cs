/*
 * Edits one entry of the owning ServerEmailList's strings: IndexChange binds an index and shows
 * its text, ending an edit writes the text back to that same index, and DeleteCell asks the list
 * to drop this cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailCell : ScrollCell {

    public InputField inputField;
    public GameObject Button;

    [HideInInspector]
    public ServerEmailList list;

    public int nowIndex = -1;

	public void Start () 
    {
        inputField.onEndEdit.AddListener(OnEndEdit);
	}

    public override void IndexChange(int indexCell_)
    {
        nowIndex = indexCell_;
        inputField.text = list.nowListData[indexCell_];
    }

    void OnEndEdit(string text)
    {
        list.nowListData[nowIndex] = inputField.text;
    }

    public void SetInputModel(bool inputEnable)
    {
        inputField.enabled = inputEnable;
        Button.SetActive(inputEnable);
    }

    public void DeleteCell()
    {
        list.SubEmailCell(this);
    }
}
