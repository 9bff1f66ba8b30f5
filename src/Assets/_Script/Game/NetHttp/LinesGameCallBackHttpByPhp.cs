/*
 * Unity component with a handler that takes a PHP login reply as a string.
 */
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using UnityEngine;
using WelroTro.Data.PlayerData;

public class LinesGameCallBackHttpByPhp : MonoBehaviour
{
	public void LoginGameNoTPCallBackByPHP(string str)
	{
	}
}
