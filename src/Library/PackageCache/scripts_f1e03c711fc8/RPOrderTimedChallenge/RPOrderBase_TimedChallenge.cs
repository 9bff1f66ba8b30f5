/*
 * Handles timed-challenge replies. The config handler copies the fixed and random reward lists,
 * the reset time, the current time and the countdown into
 * TimedChallengeController.instance().data, then decides whether to set isReset. The reset handler
 * only checks the status. Both show a prompt on failure and always call back with null data, so
 * success is reported only through the flag.
 */
using WelroTro;
using LitJson;
using UnityEngine;

public class RPOrderTimedChallengeGetConfig : RPOrderBase
{
    public RPOrderTimedChallengeGetConfig()
    {
        
    }

    public RPOrderTimedChallengeGetConfig(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
    public override void ParseJson()
    {
        bool isSuccess = true;
        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isInitData = isResult["data"];

                JsonData isReward = isInitData["reward"];
                // Reward fields arrive as strings and go through int.Parse, so a missing or
                // non-numeric field throws before the callback runs. Entries are appended to the
                // controller's existing list.
                for(int i = 0;i < isReward.Count;i ++)
                {
                    TimedChallengeReward reward = new TimedChallengeReward();
                    reward.levelID = int.Parse((string)isReward[i]["levelID"]);
                    reward.propID = int.Parse((string)isReward[i]["propID"]);
                    reward.propNum = int.Parse((string)isReward[i]["propNum"]);
                    TimedChallengeController.instance().data.rewards.Add(reward);
                }

                // randomReward has the same three string fields and is parsed the same way into
                // its own list.
                JsonData isRandomReward = isInitData["randomReward"];
                for (int i = 0; i < isRandomReward.Count; i++)
                {
                    TimedChallengeReward randomReward = new TimedChallengeReward();
                    randomReward.levelID = int.Parse((string)isRandomReward[i]["levelID"]);
                    randomReward.propID = int.Parse((string)isRandomReward[i]["propID"]);
                    randomReward.propNum = int.Parse((string)isRandomReward[i]["propNum"]);
                    TimedChallengeController.instance().data.randomReward.Add(randomReward);
                }
                // preResetTime is a string parsed with int.Parse, while curTime and countdown are
                // read as JSON numbers.
                TimedChallengeController.instance().data.preResetTime = int.Parse((string)isInitData["preResetTime"]);
                TimedChallengeController.instance().data.curTime = (int)isInitData["curTime"];
                TimedChallengeController.instance().data.countdown = (int)isInitData["countdown"];

                // isReset turns true when the reset time plus the countdown has not passed the
                // current time. For example, 1000 + 3600 = 4600 >= 4000 sets it, while a curTime
                // of 5000 leaves it. It is never cleared here, so an earlier true value stays.
                if(TimedChallengeController.instance().data.preResetTime + TimedChallengeController.instance().data.countdown >= TimedChallengeController.instance().data.curTime)
                {
                    TimedChallengeController.instance().data.isReset = true;
                }
            }
            else
            {
                string message = (string)isResult["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        else
        {
            isSuccess = false;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        if (gameCallBack != null)
        {
            gameCallBack(isSuccess, null);
        }
    }
}

public class RPOrderTimedChallengeReset : RPOrderBase
{
    public RPOrderTimedChallengeReset()
    {
        
    }

    public RPOrderTimedChallengeReset(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
    /// <summary>
    /// Only the status decides success; on failure the server message or network prompt is shown
    /// before the null-data callback.
    /// </summary>
    public override void ParseJson()
    {
        bool isSuccess = true;
        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isInitData = isResult["data"];
            }
            else
            {
                string message = (string)isResult["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        else
        {
            isSuccess = false;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        if (gameCallBack != null)
        {
            gameCallBack(isSuccess, null);
        }
    }
}
