/*
 * Holds asset paths and a UI panel name as public static strings; since they are neither const nor
 * readonly, any code can reassign them.
 */
using UnityEngine;

public class ResourcePaths {

    public static string CubePath = "Prefabs/Model/Cube";
    public static string PicPath = "Textures/bg";
    public static string ImagePath = "Prefabs/Model/Image";

    /// <summary>
    /// 面板UIName
    /// </summary>
    public static string UIPanelPath = "Canvas/Panel";
}
