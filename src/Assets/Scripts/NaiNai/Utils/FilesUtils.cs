/*
 * Static path helpers for a no-backup flag; LocalRecodMd5 calls SetNoBackupFlag after each write.
 */
using UnityEngine;

using System.Security.AccessControl;


public class FileUtils
{
    public FileUtils() { }     

    public static void SetNoBackupFlag(string _path)
    {
    }


    public static void ResetNoBackupFlag(string _path)
    {

    }

}
