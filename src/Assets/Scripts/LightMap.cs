/*
 * Keeps far and near lightmap texture arrays as a ScriptableObject asset.
 */
using UnityEngine;
using System;

//这是一个用于记录Unity生成的LightMap的信息的数据结构
//主要原因时Unity生成光照贴图是自动生成，开发人员不可控制
//所以需要对结果记录下来方便在运行时重新赋值
[System.Serializable]
public class LightMapAsset : ScriptableObject
{
    public Texture2D[] lightmapFar;
    public Texture2D[] lightmapNear;
}
