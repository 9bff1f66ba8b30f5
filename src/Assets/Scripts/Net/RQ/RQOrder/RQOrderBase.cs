/*
 * Holds the common fields of every outgoing order and turns the public fields of the concrete
 * subclass into a signed form by reflection. Subclasses set m_strAction in their constructors and
 * declare public fields whose names become the form keys.
 */
using WelroTro.Data.PlayerData;
using LitJson;
using System.Collections;
using System;
using UnityEngine;

public class RQOrderBase
{
    public string version;
    public string platform;
    public string channelID;
    public string playerID;
    protected HttpFormData httpForm = null;
    protected string m_strAction = null;

    public RQOrderBase()
    {
        version = "1.1.3";
        platform = "Android";
        // -1 selects the fixed default channel; any other stored value is sent as its decimal
        // text.
        if (PlayerInfo.instance.playerData.channelID != -1)
        {
            channelID = PlayerInfo.instance.playerData.channelID.ToString();
        }
        else
        {
            //默认授权渠道号
            channelID = "10961003";
        }
        // Read once at construction. An order built before RPOrderLogin stores the server ID
        // therefore carries the older playerID.
        playerID = PlayerInfo.instance.playerData.playerID.ToString();

        httpForm = new HttpFormData();
    }

    public virtual string GetAction()
    {
        return m_strAction;
    }

    public WWWForm ToFormData()
    {
        Type type = this.GetType();

        // Public instance fields include the inherited version, platform, channelID and playerID,
        // so these go out with every order.
        System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        for (int i = 0; i < fields.Length; ++i)
        {
            object value = fields[i].GetValue(this);
            // A null ArrayList field fails this type test and falls to the else branch, where it
            // is sent as an empty string.
            if (value is ArrayList)                     // 为了兼容list的大小问题，这里有了过度处理
            {
                if (fields[i].Name.Contains("_notencode"))  // 如果当前结尾含有不需要转UTF-8的字段，则不转UTF-8
                {
                    // Replace strips the suffix, so bindname_notencode is posted under the key
                    // bindname.
                    string strName = fields[i].Name.Replace("_notencode", string.Empty);
                    httpForm.AddField(strName, value != null ? JsonMapper.ToJson(value) : string.Empty, false); // 这样是不用转UTF-8的模式
                }
                else
                {
                    httpForm.AddField(fields[i].Name, value != null ? JsonMapper.ToJson(value) : string.Empty);
                }
            }
            else
            {
                if (fields[i].Name.Contains("_notencode"))  // 如果当前结尾含有不需要转UTF-8的字段，则不转UTF-8
                {
                    string strName = fields[i].Name.Replace("_notencode", string.Empty);
                    httpForm.AddField(strName, value != null ? value.ToString() : string.Empty, false); // 这样是不用转UTF-8的模式
                }
                else
                {
                    httpForm.AddField(fields[i].Name, value != null ? value.ToString() : string.Empty);
                }
            }  
        }
        
        
        // Runs only after every field is already in the form.
        httpForm.AddSignatureParam();

        return httpForm.form;
    }
}
