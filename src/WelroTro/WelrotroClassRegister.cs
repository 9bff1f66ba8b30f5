using System;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// 配置信息
    /// </summary>
    public class WelrotroClassRegister
    {
        /// <summary>
        /// CID
        /// </summary>
        public static string CID = "welrotro";
        /// <summary>
        /// 类资源文件路径
        /// </summary>
        public static string classPackageCLSFilePath = "./Assets/Resources/CSL/";
        /// <summary>
        /// 类资源输出路径
        /// </summary>
        public static string classPackageOutputPath = "./Assets/Resources/Version/" + "CSLCode.bytes";

        /// <summary>
        /// target
        /// </summary>
        public static string buildTarget = "Android";

        /// <summary>
        /// 资源文件相对路径
        /// </summary>
        public static string resourcePackagePath = "Version/";
        /// <summary>
        /// 图片资源责文件路径
        /// </summary>
        public static string resourceTexturePackagePath = resourcePackagePath + "Texture/";
        /// <summary>
        /// 资源输出路径
        /// </summary>
        public static string resourcesPackageOutputPath = "Assets/Resources/" + resourcePackagePath;
        
    }
}
