/*
 * Shows or hides the sign entry's badge. Start subscribes IsActivation to LinesGameHttpByPhp's
 * SignCheckCallBack, and each status it receives is passed on to the child ReadTag; OnDestroy
 * removes the handler again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignIcon : MonoBehaviour
{
        private ReadTag readTag;
        public Button SignButton;//签到按钮
        private void Awake()
        {
                readTag = GetComponentInChildren<ReadTag>();
        }
        private void Start()
        {
                LinesGameHttpByPhp.GetInstance().SignCheckCallBack += new WelroTro.HttpCommand.CommandDelegateGameCheckCallBack(IsActivation);
        }

        void OnDestroy()
        {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in Start.
                LinesGameHttpByPhp.GetInstance().SignCheckCallBack -= new WelroTro.HttpCommand.CommandDelegateGameCheckCallBack(IsActivation);
        }

        public void IsActivation(int status)//2激活
        {
                readTag.IsActivation(status);
        }


}
