using UnityEngine;
using System.Collections;

// インスペクタ用の範囲指定 ([Range]と同じ)
[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class MyRangeAttribute : PropertyAttribute {
	public readonly float min;
	public readonly float max;

	public MyRangeAttribute(float min, float max){
		this.min = min;
		this.max = max;
	}
}
