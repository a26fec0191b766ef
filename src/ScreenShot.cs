/*
 * Gives the share screenshot's path, persistentDataPath + "/screenshot.png", built again on each
 * read.
 */
using UnityEngine;
using System.Collections;

// シェア用スクリーンショットの保存先
public static class ScreenShot {
	const string FileName = "screenshot.png";

	public static string FilePath {
		get { return MyStringBuild.StringBuild(Application.persistentDataPath, "/", FileName); }
	}
}
