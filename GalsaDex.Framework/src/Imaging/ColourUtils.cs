/*
 * Converts between System.Drawing colours and "#RRGGBB" strings using hand-written base-16
 * helpers, with one two-digit pair for each of the red, green and blue channels.
 */
using System;
using System.Drawing;

namespace GalsaDex.Framework.Imaging	
{
	public abstract class ColourUtils
	{


		#region Private Methods
		private static string ReverseString(string text)
		{
			string retStr = "";
			for(int i=text.Length-1; i>=0; i--)
			{
				retStr += text[i];
			}
			return retStr;
		}

		private static int HexToInt(string hex)
		{
			int retnum = 0;
			hex = hex.ToUpper();
			char[] hexchars = hex.ToCharArray();
			for(int i=hexchars.Length-1; i>=0; i--)
			{
				// Each digit is weighted by 16 raised to its distance from the right end, and A–F
				// map to 10–15, so "1F" gives 15 + 1*16 = 31.
				if(hexchars[i]>=48 && hexchars[i]<=57)retnum = retnum + (hexchars[i]-48)*(int)Math.Pow(16,hexchars.Length-1-i);
				else if(hexchars[i]>=65 && hexchars[i]<=70) retnum = retnum + (hexchars[i]-55)*(int)(Math.Pow(16,hexchars.Length-1-i));
				else
				{
					// Any character outside 0–9 and A–F makes the whole value 0.
					retnum = 0;
					break;
				}
			}
			return retnum;
		}

		private static string IntToHex(int number)
		{
			int i=1;
			int no=0;
			string retstr = "";

			while(number+15 > Math.Pow(16,i-1))
			{
				// Digits come out least significant first, so 31 yields 'F' then '1', and the
				// string is reversed on return.
				no = (int)(number % Math.Pow(16,i));
				no = (int)(no / Math.Pow(16,i-1));
				if(no>9) retstr += (char)(no+55);
				else retstr += (char)(no+48);
				
				number -= no;
				i++;
			}

			return ReverseString(retstr);
		}

		private static string IntToHex(int number,int length)
		{
			string hexStr = IntToHex(number);
			
			// A channel value of 10 becomes "0A" and zero becomes "00".
			return hexStr.PadLeft(length,'0');
		}
		#endregion

		public static Color HexToColor(string hex)
		{
			Color color = Color.White;
			
			// Any other string falls back to white; the colour is built fully opaque.
			if( (hex.StartsWith("#"))&&(hex.Length == 7))
			{
				int r = HexToInt(hex.Substring(1,2));
				int g = HexToInt(hex.Substring(3,2));
				int b = HexToInt(hex.Substring(5,2));
				
				color = Color.FromArgb(r,g,b);
			}
			
			return color;
		}

		public static string ColorToHex(Color color)
		{
			return "#"+IntToHex(color.R,2)+IntToHex(color.G,2)+IntToHex(color.B,2);
		}
	}
}
