/*
 * Downloads asset bundle files over HTTP, one at a time, and writes each one into the persistent
 * data directory while keeping a saved version number per package. GetAssetsBundle or
 * CompareAssetsData compares the saved records in SaveAssetBundleDataList with the server list in
 * PackAgeDataList and fills WWWDownList, pulling in each package's dependencies recursively.
 * UpGameAssetsData starts a coroutine for the head of that list. On success, LoadGameAssets
 * records the version, saves the bytes, removes the head and starts the next item, so the list
 * drains in order. A failure clears the list and the counters and fires loadErrorOver, while a
 * drained list fires loadOverCallBack.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.UI;

public class WWWLoadAssets : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance ran Awake last. GetInstance returns null until some instance has
    /// awoken, and a later Awake replaces the earlier one.
    /// </summary>
    private static WWWLoadAssets _Instance;
    public delegate void LoadOver();
    public delegate void errorOver();
    //记录资源是否已经下载
    public GameAssetState gameAssetState = GameAssetState.NOTHAVE_DIRECTORY;

    public enum GameAssetState
    {
        NOTHAVE_DIRECTORY,
        DIRECTORY_UPDATED,
        UPDATED_SUCCEED,
        UPDATED_DEFEATED
    }

    /// <summary>
    /// The client's package list. It is read only in CompareAssetsData, where null means the whole
    /// server list is queued.
    /// </summary>
    public System.Collections.ArrayList nowGameAssetsData;
    /// <summary>
    /// Holds PackAgeData entries from the server. GetAssetsBundle assigns it by reference, so the
    /// RemoveAt calls in CompareAssetsData change that same list.
    /// </summary>
    public System.Collections.ArrayList newGameAssetsData;

    /// <summary>
    /// Acts as a FIFO queue of PackAgeData. Index 0 is the package being downloaded; it is removed
    /// on success, and the whole list is emptied on failure.
    /// </summary>
    public System.Collections.ArrayList WWWDownList = new System.Collections.ArrayList();   //需要下载的资源
    /// <summary>
    /// Static, so it is shared by every instance. StartUpGameAssetsData sets it, and both
    /// InitializeData and DownloadCallback (when a completion callback is set) reset it.
    /// </summary>
    public static int AllFileNumber;                                    //下载资源的总个数
    /// <summary>
    /// Incremented once per saved file and reset only by InitializeData, so it keeps counting
    /// across separate runs that end without a failure.
    /// </summary>
    public static int FileNumber;                                       //已下载的总个数
    /// <summary>
    /// Progress text that UpGameAssetsData and LoadGameAssets append to without a null check. It
    /// needs a reference before any download starts.
    /// </summary>
    public Text ttt;
    public Text label;                                                  //测试用
    public GameObject Loading;                                          //下载进行的物品

    public LoadOver loadOverCallBack;                                   //回调方法
    public errorOver loadErrorOver;                                     //错误回调方法


    /// <summary>
    /// Added to the name of the file fetched from the server. The local copy is saved with
    /// ".unity3d" instead.
    /// </summary>
    private static string suffix = ".bytes";              //下载文件的后缀名
    public static WWWLoadAssets GetInstance()
    {
        return _Instance;
    }


    void Awake()
    {
        _Instance = this;
        gameAssetState = GameAssetState.NOTHAVE_DIRECTORY;
    }

    void Update()
    { }

    /// <summary>
    /// Returns the component already on the GameObject or adds one, so repeated calls on the same
    /// object reuse a single instance.
    /// </summary>
    public static WWWLoadAssets GetOrCreat(GameObject gameobject)
    {
        if (gameobject == null)
        {
            return new WWWLoadAssets();
        }
        else
        {
            WWWLoadAssets ass = gameobject.GetComponent<WWWLoadAssets>();
            return ass == null ? gameobject.AddComponent<WWWLoadAssets>() : ass;
        }
    }






    /// <summary>
    /// 资源是否下载
    /// </summary>
    /// <param name="assetName"></param>
    /// <returns></returns>
    public bool GetAssetsState(string assetName)
    {
        // Only reads: true means there is no saved record for the name. Nothing is created or
        // queued.
        SaveAssetBundleData assetData = SaveAssetBundleDataList.GetSaveDatalist().GetData(assetName);
        //资源没有下载
        if (assetData == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 获取非检查更新的资源(已经下载的资源是不会去下载更新)
    /// </summary>
    /// <param name="assetName"></param>
    /// <returns></returns>
    public bool GetAssetsBundle(string assetName)
    {
        //先把最新的资源赋值过来
        newGameAssetsData = PackAgeDataList.GetInstance().packAgeDataList;
        // Returns true when the package needs downloading. With no saved record, it creates one
        // and queues the package through WriteAssetData. Otherwise CompareVersion decides.
        SaveAssetBundleData assetData = SaveAssetBundleDataList.GetSaveDatalist().GetData(assetName);
        //资源没有下载
        if (assetData == null)
        {
            //创建资源数据（需要去要更新）
            SaveAssetBundleData assetData2 = new SaveAssetBundleData();
            // The record keeps -1 until ModifyVersion writes the server's number after a
            // successful download.
            assetData2.Number = -1;
            assetData2.PackAgeName = assetName;
            WriteAssetData(assetData2);
            return true;
        }
        else
        {
            // An existing record only triggers a download if its version differs from the
            // server's.
            return CompareVersion(assetData);
        }
    }
    /// <summary>
    /// 比较版本的差异
    /// </summary>
    /// <param name="assetData"></param>
    /// <returns></returns>
    bool CompareVersion(SaveAssetBundleData assetData)
    {
        // Finds the server entry with the same name. An equal Number returns false. A different
        // Number queues the package again through WriteAssetData and returns true; for example,
        // saved 3 against server 4 gives true. A name missing from the server list also gives
        // true.
        for (int i = 0; i < newGameAssetsData.Count; i++)
        {
            PackAgeData Newdata = (PackAgeData)newGameAssetsData[i];
            if (Newdata.PackAgeName.Equals(assetData.PackAgeName))
            {
                if (assetData.Number == Newdata.Number)
                {
                    //资源版本相同
                    return false;
                }
                else
                {
                    //资源版本不同
                    SaveAssetBundleData assetData2 = SaveAssetBundleDataList.GetSaveDatalist().GetData(Newdata.PackAgeName);
                    WriteAssetData(assetData2);
                    return true;
                }
            }
        }
        //所需资源已经被删除
        return true;
    }
    //修改资源，设置为最新的资源(已经更新的资源)
    public void ModifyVersion(string VersionName)
    {
        // Copies the server's Number into the saved record for this name. If the name is not in
        // the server list, nothing changes.
        for (int i = 0; i < newGameAssetsData.Count; i++)
        {
            PackAgeData Newdata = (PackAgeData)newGameAssetsData[i];
            if (Newdata.PackAgeName.Equals(VersionName))
            {
                SaveAssetBundleDataList.GetSaveDatalist().SetNewNumber(VersionName, Newdata.Number);
            }
        }
    }
    /// <summary>
    /// 写入资源
    /// </summary>
    /// <param name="assetData"></param>
    public void WriteAssetData(SaveAssetBundleData assetData)
    {
        // Registers the record, then queues every server entry with that name and recurses into
        // its dependencies, so a parent is queued before its dependencies. The Contains check ends
        // dependency cycles. For example, if A relies on B and B on A: A is queued, B is queued,
        // and reaching A again stops here because A is already in WWWDownList.
        SaveAssetBundleDataList.GetSaveDatalist().AddAssetBundle(assetData);
        //把与之相关的依赖资源放入list，然后更新
        for (int i = 0; i < newGameAssetsData.Count; i++)
        {
            PackAgeData Newdata = (PackAgeData)newGameAssetsData[i];
            if (Newdata.PackAgeName.Equals(assetData.PackAgeName))
            {
                if (WWWDownList.Contains(Newdata))
                {
                    break;
                }
                WWWDownList.Add(Newdata);
                //找到与之相关的依赖资源全部获取到，然后统一去多线程下载
                GetRelyAssets(Newdata);
            }

        }
    }
    //递归得到该资源的所有依赖资源
    public void GetRelyAssets(PackAgeData packData)
    {
        // Each dependency goes through GetAssetsBundle by name, so it gets the same create,
        // compare and queue treatment and recurses into its own RelyList in turn.
        for (int i = 0; i < packData.RelyList.Count; i++)
        {
            //找到所有相关的依赖资源
            PackAgeData NewChireckdata = (PackAgeData)packData.RelyList[i];
            GetAssetsBundle(NewChireckdata.PackAgeName);

        }
    }

    /// <summary>
    /// 通过传入客户端现有资源数据与服务器资源数据列表的对比，
    /// 判断哪些资源是需要更新的（丰富下载列表WWWDownList，
    /// 但是最终还是需要从服务器的数据列表get到最新版本来下载与之对应的资源）
    /// </summary>
    public void CompareAssetsData()
    {
        System.Collections.ArrayList SaveAssetsData = SaveAssetBundleDataList.GetSaveDatalist().SaveAssetList;

        //如果服务器更新的资源为空，就不执行操作
        if (newGameAssetsData == null || newGameAssetsData.Count == 0)
        {
            // With no server entries, nothing is queued and no download starts.
            return;
        }

        //如果客户端资源列表为空，服务器更新资源列表(newAssetData)不为空
        if (nowGameAssetsData == null)
        {
            // With no client list, the queue is replaced by a copy of the whole server list and
            // downloading begins at once.
            WWWDownList = new System.Collections.ArrayList(newGameAssetsData);
            UpGameAssetsData();
        }
        else
        {
            #region 第一种比较方法
            // Removes from the server list every package whose name and Number match a client
            // entry. The i-- re-checks the index that shifted down after RemoveAt. For example,
            // server [A1, B2] against client [A1] removes A1, i returns to 0, and B2 is checked
            // next.
            for (int i = 0; i < newGameAssetsData.Count; i++)
            {
                PackAgeData newdata = (PackAgeData)newGameAssetsData[i];
                for (int k = 0; k < nowGameAssetsData.Count; k++)
                {
                    PackAgeData nowdata = (PackAgeData)nowGameAssetsData[k];
                    if (newdata.PackAgeName.Equals(nowdata.PackAgeName) &&
                        newdata.Number.Equals(nowdata.Number))
                    {
                        newGameAssetsData.RemoveAt(i);
                        i--;
                        break;
                    }
                }
            }

            // Queues a remaining server package only if a saved record has the same name and a
            // different Number. Packages with no saved record are not queued by this pass.
            for (int i = 0; i < SaveAssetsData.Count; i++)
            {
                SaveAssetBundleData savedata = (SaveAssetBundleData)SaveAssetsData[i];
                for (int k = 0; k < newGameAssetsData.Count; k++)
                {
                    PackAgeData newdata = (PackAgeData)newGameAssetsData[k];
                    if (savedata.PackAgeName.Equals(newdata.PackAgeName) && !savedata.Number.Equals(newdata.Number))
                    {
                        WWWDownList.Add(newdata);
                    }
                }
            }
            #endregion

            // This path does not set AllFileNumber, so the "n/total" progress text shows whatever
            // total was left from before.
            if (WWWDownList.Count > 0)
            {
                UpGameAssetsData();
                Debuger.Log("有资源可更新！");
            }
            else
            {
                Debuger.Log("无资源版本可更新！");
            }
        }
    }


    //开启协成下载资源
    public void StartUpGameAssetsData()
    {
        // Takes the queue length as the total for the progress text before the first download
        // starts.
        AllFileNumber = WWWDownList.Count;
        UpGameAssetsData();
    }

    //启动WWW下载
    public void UpGameAssetsData()
    {
        // Starts a coroutine for item 0 only. LoadGameAssets starts the next one after a success,
        // so downloads run one after another rather than in parallel.
        gameAssetState = GameAssetState.DIRECTORY_UPDATED;
        if (WWWDownList.Count > 0)
        {
            PackAgeData downloadAsset = (PackAgeData)WWWDownList[0];
            ttt.text += "开始下载" + downloadAsset.PackAgeName + "\n";
            StartCoroutine(LoadGameAssets(downloadAsset.PackAgeName, "http://203.0.113.10:8000/lines/"));
        }
        else
        {
            ttt.text += "下载完成\n执行回调";
            gameAssetState = GameAssetState.UPDATED_SUCCEED;
        }

    }


    /*
     * 下载服务器上的资源.bytes文件
     * 然后写入到persistentData目录下同名的.unity3d文件
     * */
    public IEnumerator LoadGameAssets(string assetName, string url = "http://203.0.113.10:8000/lines/")
    {

        //下句是为了避免某些应用程序输出“Using assetBundle that is not ready for loading”消息。
        //理想情况下，一旦你正在运行的平台开始加载，你会想知道它还没有准备好，从而等待直到它的准备好。
        //因此平台不知道它是否能够使用电脑更高的缓存空间缓存下载的文件，你可在加载一个资源文件之前加入下面的代码：  
        float time = Time.time;
        // Checks Caching.ready once per frame for up to about 3 seconds of Time.time. After that
        // it logs and carries on with the request anyway.
        while (!Caching.ready)
        {
            if (Time.time - time > 3)  //3秒仍然没有初始化完成就报错
            {
                Debuger.Log("Caching Not ready");
                break;
            }
            yield return null;//需要等待该方法执行完了再判断是否执行这个语句
        }

        // For example, assetName "BigMap" requests url + "BigMap.bytes".
        string path = url + assetName + suffix;
        WWW www = new WWW(path);
        Debuger.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
        // Suspends the coroutine until the request finishes, with either data or an error.
        yield return www;


        //文件不存在，网络地址错误
        if (www.error != null)
        {
            //执行错误时的回调方法
            ttt.text += www.error;
            // On a network error, the error callback runs, then the queue and counters are
            // cleared. The remaining packages are dropped, and their saved versions are not
            // changed.
            error();
            InitializeData();
            gameAssetState = GameAssetState.UPDATED_DEFEATED;
        }
        else//存在文件根据版本下载
        {
            // A response with zero bytes is treated as a failure as well.
            if (www.bytes.Length > 0)
            {
                Debuger.Log("下载成功！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！！");
                // The saved version is updated before the file is written.
                ModifyVersion(assetName);

                //储存到手机本地
                CreateFile(Application.persistentDataPath, assetName + ".unity3d", www.bytes);
                // StartCoroutine runs the next download up to its first yield right away. So the
                // "开始下载" line for the next package is appended before this package's "下载成功" line.
                FileNumber++;
                //删除已经下载成功的删除内存
                WWWDownList.RemoveAt(0);
                if (WWWDownList.Count == 0)
                {
                    DownloadCallback();
                }
                else
                {
                    UpGameAssetsData();
                }

                ttt.text += "下载成功..." + FileNumber + "/" + AllFileNumber + "...\n";
            }
            else
            {
                ttt.text += "www.assetBundle下载为null\n";
                gameAssetState = GameAssetState.UPDATED_DEFEATED;
                InitializeData();
                error();
                Debuger.Log("www.assetBundle的值为Null！");
            }
        }
    }

    /// <summary>
    /// 资源下载后写入或者更新（不存在则创建）
    /// </summary>
    /// <param name="name"></param>  文件名+后缀
    /// <param name="binary"></param>  WWW得到的字节流资源数据文件
    /// <returns></returns>
    void CreateFile(string path, string name, byte[] binary)
    {
        // A null or empty path falls back to the persistent data directory.
        if (path == null || path.Equals(string.Empty))
        {
            path = Application.persistentDataPath;
        }
        FileStream sw;
        FileInfo t = new FileInfo(path + "/" + name);
        Debuger.Log(t);
        if (!t.Exists)
        {
            sw = t.Create();
        }
        else
        {
            // An existing file is truncated with SetLength(0), so a shorter new download leaves no
            // old bytes at the end.
            sw = t.OpenWrite();
            sw.SetLength(0);
        }

        sw.Write(binary, 0, binary.Length);
        sw.Close();
        sw.Dispose();
    }

    private void DeleteFile(string path, string name)
    {
        File.Delete(path + "/" + name);
    }

    /*
     * 资源更新完毕后的回调方法
     */
    public void DownloadCallback()
    {
        // Returns early while items are still queued. AllFileNumber is reset only when a
        // completion callback is assigned.
        if (WWWDownList.Count != 0)
        {
            return;
        }

        if (loadOverCallBack != null)
        {
            AllFileNumber = 0;
            loadOverCallBack();
        }

    }

    /*
     * 资源更新不成功执行的回调方法
     */
    public void error()
    {
        // Fires the error delegate only if one is assigned.
        if (loadErrorOver != null)
        {
            loadErrorOver();
        }
    }

    /// <summary>
    /// 让资源下载重置
    /// </summary>
    public void InitializeData()
    {
        // Empties the same list object in place and zeroes both static counters.
        WWWDownList.RemoveRange(0, WWWDownList.Count);
        AllFileNumber = 0;
        FileNumber = 0;
    }
}
