/*
 * Formats an int into a string at most digit characters long, splitting it into groups of four
 * decimal digits (powers of 10000). When the full number is too long, the low groups are dropped
 * one at a time. What remains is followed by a trimmed decimal part and a unit for the number of
 * dropped groups, e.g. 123456789 becomes "1.234亿".
 */
using System;
using System.Collections;
public class IntToStr {

		/// <summary>
		/// section is the number of low four-digit groups left out; external callers leave it at 0
		/// and the method raises it by recursion.
		/// </summary>
		public static string parse(int num, int digit = 6, int section = 0){
			if (digit < 5) {
				WelrotroLog.Debug("Number To String Has Error! Digit Number Less Than 5.");
				return "Error";
			}
			ArrayList nums = new ArrayList();
			int tempNum = num;
			// Groups are stored least significant first: 123456789 gives [6789, 2345, 1].
			while (tempNum >= 10000) {
				int angle = tempNum / 10000;
				int mod = tempNum % 10000;
				tempNum = angle;
				nums.Add(mod);
			}
			nums.Add(tempNum);
			string str = string.Empty;
			// The top group has no padding and lower groups are padded to four digits, so [6789,
			// 2345, 1] becomes "123456789".
			for (int i = nums.Count - 1; i >= section; --i){
				if (i == nums.Count - 1) {
					str += nums[i];
				}
				else {
					string tempStr = string.Empty + nums[i];
					if (tempStr.Length == 1) {
						str += "000" + tempStr;
					}
					else if (tempStr.Length == 2) {
						str += "00" + tempStr;
					}
					else if (tempStr.Length == 3) {
						str += "0" + tempStr;
					}
					else {
						str += string.Empty + tempStr;
					}
				}
			}
			if (section == 0) {
				// Numbers that fit are returned whole, e.g. 50000 with digit 6 gives "50000".
				if (str.Length <= digit) {
					return str;
				}
				else {
						return parse(num, digit, section+1);
				}
			}
			else {
				//如果截掉剩余位数还有超过原有位数，继续调用
				if (str.Length > (digit-2)) {
					return parse(num, digit, section+1);
				}
				
				// Rebuilds the dropped groups, highest first, as zero-padded digits to serve as
				// the fraction.
				string lessStr = string.Empty;
				for (int i = section - 1; i >= 0; --i){
					string tempStr = string.Empty + nums[i];
					if (tempStr.Length == 1) {
						lessStr += "000" + tempStr;
					}
					else if (tempStr.Length == 2) {
						lessStr += "00" + tempStr;
					}
					else if (tempStr.Length == 3) {
						lessStr += "0" + tempStr;
					}
					else {
						lessStr += string.Empty + tempStr;
					}
				}
				
				// Two characters are kept back for the point and the unit: for "1", 6 - 2 - 1 = 3,
				// so "23456789" is cut to "234".
				int lessLength = digit - 2 - str.Length;
				lessStr = lessStr.Substring(0, lessLength);
				
				// An all-zero fraction adds no point, e.g. 1000000 gives "100" and a fraction "0",
				// which leads to "100万".
				bool isLessAllZero = true;
				for (int i = 0; i < lessStr.Length; i++) {
					string st = lessStr.Substring(i, 1);
					if (!st.Equals("0")) {
						isLessAllZero = false;
						break;
					}
				}
								//如果后几位不全是0
				if (!isLessAllZero) {
					//去除小数点后面数值为0字符串
					for(int i=lessStr.Length-1;i>=0;--i){
						string sss = lessStr.Substring(i, 1);
						if (!sss.Equals("0")) {
							lessStr = lessStr.Substring(0, i+1);
							break;
						}
					}
					str += "." + lessStr;
				}
				// The unit depends on how many four-digit groups were dropped.
				switch (section) {
				case 1:
					str += "万";
					break;
				case 2:
					str += "亿";
					break;
				case 3:
					str += "万亿";
					break;
				case 4:
					str += "亿亿";
					break;
				case 5:
					str += "P";
					break;
				case 6:
					str += "E";
					break;
				case 7:
					str += "Z";
					break;
				case 8:
					str += "Y";
					break;
				case 9:
					str += "B";
					break;
				default:
					str = "Error";
					break;
				}
			}

			return str;
		}

}
