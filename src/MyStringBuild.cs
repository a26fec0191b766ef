/*
 * Joins any number of strings, in order, with one StringBuilder; no parts give an empty string,
 * and a null part adds nothing.
 */
using UnityEngine;
using System.Collections;
using System.Text;

// 文字列の連結
public static class MyStringBuild {
	public static string StringBuild(params string[] _parts){
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < _parts.Length; i++){
			sb.Append(_parts[i]);
		}
		return sb.ToString();
	}
}
