/*
 * Keeps server email strings in nowListData and one EmailCell per entry under emailsParent.
 * GetServerEmail requests fill the list through the GetListData callback, which rebuilds every
 * cell read-only. Edit mode enables the cells' inputs and the add, save and cancel buttons. Cells
 * write edits straight into nowListData by index, so each cell's nowIndex must match its entry's
 * position. SaveChange sends the whole list back with SetServerEmail.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro.HttpCommand.Data;
using WelroTro.HttpCommand;

/// <summary>
/// -----TEST--下载邮箱服务器地址列表-----
/// </summary>
public class ServerEmailList : MonoBehaviour
{
    public GameObject Board;

    [HideInInspector]
    public IList<EmailCell> cells = new List<EmailCell>();
    public RectTransform emailsParent;
    public GridLayoutGroup emailGirdGoup;

    public EmailCell oneEmailPrefabs;

    /// <summary>
    /// Shared with every EmailCell, which reads and writes it by index; AddEmailCell, SubEmailCell
    /// and GetListData keep it in step with cells.
    /// </summary>
    public IList<string> nowListData = new List<string>();

    public GameObject editButton;
    public GameObject saveButton;
    public GameObject AddButton;
    public GameObject cancleButton;

    // Use this for initialization
    void Start()
    {
        // These entries last only until GetListData receives a non-null server list, which clears
        // and replaces them.
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        nowListData.Add("test");
        LinesGameHttp.GetInstance().GetServerEmail(GetListData);

        ToShowModel();
    }

    public void ShowEmailList()
    {
        Board.SetActive(true);
        LinesGameHttp.GetInstance().GetServerEmail(GetListData);
    }

    public void HiddenEmailList()
    {
        Board.SetActive(false);
    }

    public void ToEditModel()
    {
        ChangeModel(true);
        editButton.SetActive(false);
        saveButton.SetActive(true);
        AddButton.SetActive(true);
        cancleButton.SetActive(true);
    }

    public void ToShowModel()
    {
        ChangeModel(false);
        editButton.SetActive(true);
        saveButton.SetActive(false);
        AddButton.SetActive(false);
        cancleButton.SetActive(false);
    }

    public void SaveChange()
    {
        ToShowModel();
        LinesGameHttp.GetInstance().SetServerEmail(null, nowListData);
    }

    public void AddEmailCell()
    {
        nowListData.Add("user@mail.example");
        EmailCell one = Instantiate(oneEmailPrefabs) as EmailCell;
        one.list = this;
        // The new cell is bound to the entry just appended at Count - 1 and opens with its input
        // enabled.
        one.IndexChange(nowListData.Count - 1);
        one.transform.SetParent(emailsParent);
        one.transform.localScale = Vector3.one;
        one.SetInputModel(true);
        cells.Add(one);
        ResetSize();
    }

    public void SubEmailCell(EmailCell cell)
    {
        // Later entries shift down one place after RemoveAt, so each remaining cell with a higher
        // index is decremented to keep pointing at its own string; e.g. removing index 2 of 5
        // moves cells 3 and 4 to 2 and 3.
        nowListData.RemoveAt(cell.nowIndex);
        cells.Remove(cell);
        for (int i = 0; i < cells.Count; i++)
        {
            if (cells[i].nowIndex > cell.nowIndex)
                cells[i].nowIndex--;
        }
        Destroy(cell.gameObject);
        ResetSize();
    }

    public void CancleEdit()
    {
        LinesGameHttp.GetInstance().GetServerEmail(GetListData);
        editButton.SetActive(true);
        saveButton.SetActive(false);
        AddButton.SetActive(false);
        cancleButton.SetActive(false);
    }

    public void ChangeModel(bool isInput)
    {
        for (int i = 0; i < cells.Count; i++)
        {
            EmailCell cell = cells[i];
            cell.SetInputModel(isInput);
        }
    }

    public void ResetSize()
    {
        // Content height is n rows plus n - 1 gaps plus vertical padding, floored at 823; e.g.
        // cell height 100, spacing 10 and padding 0 give 1090 for 10 cells, while 3 cells give 320
        // and stay at 823.
        float wantHight = (emailGirdGoup.cellSize.y * cells.Count) + emailGirdGoup.spacing.y * (cells.Count - 1) + emailGirdGoup.padding.top + emailGirdGoup.padding.bottom;

        emailsParent.sizeDelta = new Vector2(640, Mathf.Max(wantHight, 823));
    }

    public void GetListData()
    {
        string[] serverList = HttpServerEmailDataList.GetInstance().emailList;
        // A null list leaves the current data and cells untouched.
        if (serverList == null)
        {
            return;
        }

        nowListData.Clear();
        for (int i = 0; i < serverList.Length; i++)
        {
            nowListData.Add(serverList[i]);
        }

        for (int i = 0; i < cells.Count; i++)
        {
            Destroy(cells[i].gameObject);
        }
        cells.Clear();

        for (int i = 0; i < nowListData.Count; i++)
        {
            EmailCell one = Instantiate(oneEmailPrefabs) as EmailCell;
            one.list = this;
            one.IndexChange(i);
            one.transform.SetParent(emailsParent);
            one.transform.localScale = Vector3.one;
            one.SetInputModel(false);
            cells.Add(one);
        }
        ResetSize();
    }
}
