/*
 * Serializable note record, filled from JSON or built in code.
 */
using UnityEngine;

[System.Serializable]
public class Note
{
	public int stringIndex;
	public float time;
	public float length;
	public int anglePart;
	public bool isHold;

	public Note()
	{
	}

	public Note(int stringIndex, float time, float length, bool isHold)
	{
		this.stringIndex = stringIndex;
		this.time = time;
		this.length = length;
		this.isHold = isHold;
	}

	/// <summary>
	/// Int literals for the third argument bind here rather than to the float length overload, so
	/// they set anglePart.
	/// </summary>
	public Note(int stringIndex, float time, int anglePart, bool isHold)
	{
		this.stringIndex = stringIndex;
		this.time = time;
		this.anglePart = anglePart;
		this.isHold = isHold;
	}
}
