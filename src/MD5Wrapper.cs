/*
 * Returns the MD5 hash of a string's UTF-8 bytes, written as lowercase hexadecimal.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;


[NotConverted]
[NotRenamed]
public static class MD5Wrapper
{
	[NotRenamed]
	public static string Md5Sum(string strToEncrypt)
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		 MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		string hashString = string.Empty;

		for (int i = 0; i < hashBytes.Length; i++) {
			// Each byte becomes two hex digits, e.g. 10 gives "0a". Sixteen bytes therefore give
			// 32 characters, and the final PadLeft leaves the result unchanged.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hashString.PadLeft(32, '0');
	}
}
