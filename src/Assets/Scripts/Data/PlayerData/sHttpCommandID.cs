/// <summary>
/// CommandID of each block of a synchronous upload (SynchroDataAction/index/);
/// the same numbers as SynchronousData.SynchronousDataType.
/// </summary>
public enum sHttpCommandID
{
    Command_OwnedAdd = 10000,               // props used
    Command_GuideRecord = 10001,            // guide steps passed
    Command_UpdateLevel = 10003,            // main levels played
    Command_UpdateLevelCopy = 10004,        // copy levels played
    Command_ActiveSave = 10005,             // level tasks done
    Command_UpdateLevelRecordKey = 10006,   // level difficulty record
    Command_StorySyn = 10007,               // story progress
    Command_UploadTimeLevel = 10009,        // timed levels played
}
